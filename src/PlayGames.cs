/*
 * Each call reads GamePref's saved mode, picks the matching Play Games id and passes it to
 * PlayGamesPlatform.Instance; the callbacks only log the success flag.
 */
using GooglePlayGames;

/// <summary>
/// Google Play Games calls for the current game mode. Only the one- and two-suit modes have a
/// five-games achievement.
/// </summary>
public class PlayGames {

    public static void reportScore(int points) {
        PlayGamesPlatform.Instance.ReportScore(points, getLeaderboard(), (bool success) => Logs.info("reportScore " + success));
    }

    /// <summary>
    /// The one-suit achievement is the default, so any mode other than two or four suits unlocks
    /// it.
    /// </summary>
    public static void unlockAchievementsFinish() {
        string achievement = GPSID.achievement_acabar_1_partida_1_palo_de_cartas;
        if (GamePref.getGameMode() == GamePref.PALS_2) {
            achievement = GPSID.achievement_acabar_1_partida_2_palos_de_cartas;
        } else if (GamePref.getGameMode() == GamePref.PALS_4) {
            achievement = GPSID.achievement_acabar_1_partida_4_palos_de_cartas;
        }
        PlayGamesPlatform.Instance.UnlockAchievement(achievement, (bool success) => Logs.info("unlock " + success));
    }

    public static void unlockAchievementIncrementBy1() {
        // Stays null for four suits or any other mode, and then nothing is sent.
        string achievement = null;
        if (GamePref.getGameMode() == GamePref.PALS_1) {
            achievement = GPSID.achievement_acabar_5_partidas_1_palo_de_cartas;
        } else if (GamePref.getGameMode() == GamePref.PALS_2) {
            achievement = GPSID.achievement_acabar_5_partidas_2_palos_de_cartas;
        }
        if (achievement != null) {
            PlayGamesPlatform.Instance.IncrementAchievement(achievement, 1, (bool success) => Logs.info("increment " + success));
        }
    }

    public static void showLeaderBoardGameMode() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(getLeaderboard());
    }

    public static void showAchievementsStatic() {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// PALS_2 and PALS_4 have their own boards; every other mode, PALS_1 among them, falls to the
    /// one-suit board.
    /// </summary>
    private static string getLeaderboard() {
        switch (GamePref.getGameMode()) {
            case GamePref.PALS_2:
                return GPSID.leaderboard_2_palos_de_cartas;
            case GamePref.PALS_4:
                return GPSID.leaderboard_4_palos_de_cartas;
        }
        return GPSID.leaderboard_1_palo_de_cartas;
    }
}
