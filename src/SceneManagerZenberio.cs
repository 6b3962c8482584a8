using UnityEngine.SceneManagement;

/// <summary>
/// Scene names. A game is started by saving its mode and loading the game scene.
/// </summary>
public class SceneManagerZenberio {

    public const string GameScene = "GameScene";
    public const string FinishScene = "FinishScene";

    public static void goToScene(int gameMode) {
        GamePref.saveGameMode(gameMode);
        SceneManager.LoadScene(GameScene);
    }
}
