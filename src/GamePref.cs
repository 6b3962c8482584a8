/*
 * Stores game settings and results in PlayerPrefs through static methods. The game mode defaults
 * to PALS_1; win counts and best scores use one key per mode, built by appending the mode number,
 * so PALS_2 uses "win_matches1" and "max_points1". Points, movements and time keep only the latest
 * game.
 */
using UnityEngine;
using System;
using System.Text;

public class GamePref : MonoBehaviour {

    public const int PALS_1 = 0;
    public const int PALS_2 = 1;
    public const int PALS_4 = 2;

    public static void saveGameMode(int gamemode) {
        PlayerPrefs.SetInt("game_mode", gamemode);
    }

    public static int getGameMode() {
        return PlayerPrefs.GetInt("game_mode", PALS_1);
    }

    public static void savePoints(int points) {
        PlayerPrefs.SetInt("points", points);
    }

    public static int getPoints() {
        return PlayerPrefs.GetInt("points", 0);
    }

    public static void saveMovements(int movements) {
        PlayerPrefs.SetInt("movements", movements);
    }

    public static int getMovements() {
        return PlayerPrefs.GetInt("movements", 0);
    }

    public static void saveTime(string time) {
        PlayerPrefs.SetString("time", time);
    }

    public static string getTime() {
        return PlayerPrefs.GetString("time", "00:00");
    }

    public static int getWinMatches(int mode) {
        return PlayerPrefs.GetInt("win_matches" + mode, 0);
    }

    public static int getWinMatches() {
        return PlayerPrefs.GetInt("win_matches" + getGameMode(), 0);
    }

    /// <summary>
    /// Counts for the mode currently saved, so saveGameMode must come before a game for its win to
    /// land under the right key.
    /// </summary>
    public static void increaseWinMatches() {
        PlayerPrefs.SetInt("win_matches" + getGameMode(), getWinMatches()+1) ;
    }

    public static int getMaxPoints() {
        return PlayerPrefs.GetInt("max_points" + getGameMode(), 0);
    }

    public static int getMaxPoints(int mode) {
        return PlayerPrefs.GetInt("max_points" + mode, 0);
    }

    /// <summary>
    /// Keeps the higher score only: with 300 stored, 250 is ignored and 400 replaces it.
    /// </summary>
    public static void saveMaxPoints(int points) {
        if (points > getMaxPoints()) {
            PlayerPrefs.SetInt("max_points" + getGameMode(), points);
        }
    }

    /// <summary>
    /// Stored as 1 or 0; isVip treats any value other than 1 as false.
    /// </summary>
    public static void saveEsVip(bool esVip) {
        PlayerPrefs.SetInt("es_vip2", esVip ? 1 : 0);
    }

    public static bool isVip() {
        return PlayerPrefs.GetInt("es_vip2", 0) == 1;
    }

    public static byte[] getProgress() {
        string progress = String.Empty;
        
        progress += "#";

        return Encoding.Default.GetBytes(progress);
    }

    public static void saveProgress(string progress) {
        Logs.info(progress);
    }

    /////// 1vs1
    public static void saveUserVsName(string name) {
        PlayerPrefs.SetString("USERVS_NAME", name);
    }

    public static string getUserVsName() {
        return PlayerPrefs.GetString("USERVS_NAME");
    }

}
