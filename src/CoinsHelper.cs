using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs.
/// </summary>
public class CoinsHelper {

    private const string COINS = "coins";

    public static int getCoins() {
        return PlayerPrefs.GetInt(COINS, 0);
    }

    public static void upCoins(int coins) {
        PlayerPrefs.SetInt(COINS, getCoins() + coins);
    }
}
