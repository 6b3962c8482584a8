/*
 * xUnit tests of the finish screen, run frame by frame through the PlayerTest base and the host.
 * Each test seeds saved state such as the game mode, earlier wins, best points or coins, then ends
 * a game of some mode with a score. They check the printed screen, the stored values, the lines
 * logged to the captured output, and what a click on the screen leads to.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FinishTests : PlayerTest {

    [Fact]
    public void screenShowsTheGameAndEachModeWithAWin() {
        GamePref.saveGameMode(0);
        GamePref.increaseWinMatches();
        GamePref.saveMaxPoints(300);
        finish(1, 450);
        string screen = Host.screen();
        Assert.Contains("Finish: points 450   moves 120   time 03:20   coins +0   wins 1", screen);
        // Mode 0 keeps the win and the best of 300 saved before the finish. The Replace drops
        // carriage returns so the line end matches on any platform.
        Assert.Contains("Mode 0: wins 1   best 300   lit\n", screen.Replace("\r", ""));
        Assert.Contains("Mode 1: wins 1   best 450   lit   current", screen);
        Assert.Contains("Mode 2: wins -   best -\n", screen.Replace("\r", ""));
        Assert.True(GameObject.Find("ImageMode01").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void coinsFlyInOneByOneAndAreStoredWhenTheScreenEnds() {
        CoinsHelper.upCoins(30);
        GamePref.saveGameMode(0);
        SceneManager.LoadScene(SceneManagerZenberio.FinishScene);
        run(1.8f);
        CanvasFinish screen = GameObject.Find("CanvasFinish").GetComponent<CanvasFinish>();
        // The coin text reads "+N", N being the coins still to fly in. Stored plus shown stays at
        // 40, the 30 seeded plus 10 awarded, so N in 1..9 means some but not all have landed after
        // 1.8 s.
        int left = int.Parse(screen.textCoins.text.Substring(1));
        Assert.InRange(left, 1, 9);
        Assert.Equal(40 - left, CoinsHelper.getCoins());
        SceneManagerZenberio.goToScene(0);
        Host.frame(Host.FRAME);
        Assert.Equal(40, CoinsHelper.getCoins());
        finish(0, 10);
        Assert.Equal("+0", GameObject.Find("TextCoins").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(50, CoinsHelper.getCoins());
    }

    [Theory]
    [InlineData(0, "LEADERBOARD_1_PALO_ID", "ACHIEVEMENT_1_PARTIDA_1_PALO_ID", "IncrementAchievement ACHIEVEMENT_5_PARTIDAS_1_PALO_ID by 1")]
    [InlineData(1, "LEADERBOARD_2_PALOS_ID", "ACHIEVEMENT_1_PARTIDA_2_PALOS_ID", "IncrementAchievement ACHIEVEMENT_5_PARTIDAS_2_PALOS_ID by 1")]
    [InlineData(2, "LEADERBOARD_4_PALOS_ID", "ACHIEVEMENT_1_PARTIDA_4_PALOS_ID", null)]
    public void playGamesGetsTheScoreAndTheModesAchievements(int mode, string leaderboard, string achievement, string increment) {
        finish(mode, 450);
        Assert.Contains("ReportScore 450 to " + leaderboard, output.ToString());
        Assert.Contains("UnlockAchievement " + achievement, output.ToString());
        // Mode 2 expects no increment at all, so the check is that the output holds one exactly
        // when an increment text is given.
        Assert.Equal(increment != null, output.ToString().Contains("IncrementAchievement"));
        if (increment != null) {
            Assert.Contains(increment, output.ToString());
        }
        play("click leaderboard");
        Assert.Contains("ShowLeaderboardUI " + leaderboard, output.ToString());
        play("click achievements");
        Assert.Contains("ShowAchievementsUI", output.ToString());
    }

    [Fact]
    public void shareSendsTheTextInTheMachinesLanguageAndTheStoreLink() {
        // The UI culture picks the Catalan share text.
        CultureInfo.CurrentUICulture = new CultureInfo("ca-ES");
        finish(0, 450);
        play("click share");
        Assert.Contains("startActivity Intent { act=android.intent.action.SEND typ=text/plain android.intent.extra.TEXT=Acabo de guanyar una partida de Patience. Pots superar la meva puntuació? https://play.google.com/store/apps/details?id=com.samplestudio.patience }", output.ToString());
    }

    [Fact]
    public void nextDealsANewGameOfTheSameModeAfterStoringTheCoins() {
        finish(2, 450);
        Host.execute("click next");
        // The 10 coins are already stored one frame after the click, before waiting for the next
        // scene.
        Host.frame(Host.FRAME);
        Assert.Equal(10, CoinsHelper.getCoins());
        Host.waitIdle();
        Assert.Null(GameObject.Find("CanvasFinish"));
        Assert.Equal(2, GamePref.getGameMode());
        Assert.Equal("50", game.textPunts.text);
    }
}
