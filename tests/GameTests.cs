/*
 * Drives a dealt game through the test host and checks its rules by reading columns back from the
 * host's screen text. Each test starts a mode, rebuilds chosen columns with arrange, then sends
 * drag, click or stock commands through play, which waits for the host to settle before the
 * assertions run. Cards are written as number#suit, and "##" marks a face-down card. As the column
 * assertions bear out, a drag names the source column, the index of the first card moved and the
 * target column, and a click names a column and an index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : PlayerTest {

    [Theory]
    [InlineData(0, new[] { 4 })]
    [InlineData(1, new[] { 3, 4 })]
    [InlineData(2, new[] { 1, 2, 3, 4 })]
    public void dealLaysOutTheModesCardsAndStartsTheClock(int mode, int[] pals) {
        CanvasGame g = start(mode);
        Assert.Equal(new[] { 6, 6, 6, 6, 5, 5, 5, 5, 5, 5 }, Enumerable.Range(0, 10).Select(n => column(n).Length));
        Assert.All(Enumerable.Range(0, 10), n => Assert.Equal(1, column(n).Count(c => c != "##")));
        Assert.Equal(pals, g.GetComponentsInChildren<CardMono>().Select(c => c.pal).Distinct().OrderBy(p => p));
        Assert.Equal("50", g.textPunts.text);
        Assert.Equal(5, g.piloTapat.childCount);
        Assert.NotNull(g.piloTapat.GetChild(4).GetComponent<Button>());
        // The score starts at 50 and is expected to read 46 after 20.5 simulated seconds, with the
        // clock showing twenty-odd seconds.
        run(20.5f);
        Assert.Equal("46", g.textPunts.text);
        Assert.StartsWith("00:2", g.textTemps.text);
    }

    [Fact]
    public void scoreNeverDropsBelowZero() {
        CanvasGame g = start(0);
        // Running 10.5 seconds from a score of 1 would take it below zero, and the expectation is
        // that it stops at 0.
        g.textPunts.text = "1";
        run(10.5f);
        Assert.Equal("0", g.textPunts.text);
    }

    [Fact]
    public void dragMovesARunAndTurnsUpTheCardLeft() {
        CanvasGame g = start(1);
        // Column 0 holds a face-down card under a 5-4 run of suit 4, and column 1 holds a 6 of the
        // same suit.
        arrange(0, "##", "5#4", "4#4");
        arrange(1, "6#4");
        // Moves the run from index 1 onto the 6. The face-down card left alone in column 0 must
        // turn up, the move counter reaches 1 and the score goes from 50 to 55.
        play("drag 0 1 1");
        Assert.Equal(new[] { "6#4", "5#4", "4#4" }, column(1));
        Assert.Single(column(0));
        Assert.NotEqual("##", column(0)[0]);
        Assert.Equal("1", g.textMoviments.text);
        Assert.Equal("55", g.textPunts.text);
        // Empties column 2 so the whole three-card column, from index 0, can go onto an empty
        // column.
        arrange(2);
        play("drag 1 0 2");
        Assert.Equal(new[] { "6#4", "5#4", "4#4" }, column(2));
        Assert.Empty(column(1));
    }

    [Fact]
    public void refusedDropSnapsBackAndMixedRunsCannotBeDragged() {
        CanvasGame g = start(2);
        arrange(0, "9#4", "5#2", "4#4");
        arrange(1, "8#1");
        arrange(2, "6#3");
        // Each card is the child of the one below, so this is the position of 5#2, the second card
        // of column 0.
        Vector3 before = g.pilonsTauler[0].GetChild(0).GetChild(0).position;
        // Both drags are refused. From index 1 the run 5#2, 4#4 mixes suits, and from index 0 the
        // 9 cannot go onto 8#1.
        play("drag 0 1 2");
        play("drag 0 0 1");
        Assert.Equal(new[] { "9#4", "5#2", "4#4" }, column(0));
        Assert.Equal(before, g.pilonsTauler[0].GetChild(0).GetChild(0).position);
        Assert.Equal("0", g.textMoviments.text);
        Transform top = g.pilonsTauler[0].GetChild(0);
        // The bottom card of a mixed stack gets no Draggable and is greyed to 0.8, while the top
        // 4#4 stays draggable.
        Assert.Null(top.GetComponent<Draggable>());
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), top.GetComponent<Image>().color);
        Assert.NotNull(top.GetChild(0).GetChild(0).GetComponent<Draggable>());
    }

    [Fact]
    public void clickedCardGoesToSameSuitThenAnySuitThenAnEmptyColumn() {
        start(1);
        // Kings in every column leave no empty column and no place for a 5.
        for (int n = 0; n < 10; n++) {
            arrange(n, "13#3");
        }
        arrange(0, "5#4");
        arrange(3, "6#4");
        arrange(6, "6#3");
        // A 6 of the same suit sits in column 3 and a 6 of another suit in column 6, so 5#4 goes
        // to column 3.
        play("click 0 0");
        Assert.Equal(new[] { "6#4", "5#4" }, column(3));
        // Column 0 is now empty, yet the 5 from column 3 goes to the 6#3 of another suit instead.
        play("click 3 1");
        Assert.Equal(new[] { "6#3", "5#4" }, column(6));
        arrange(3, "13#3");
        // The only 6 is now covered by a king, so the 5 falls back to the empty column 0.
        play("click 6 1");
        Assert.Equal(new[] { "5#4" }, column(0));
        arrange(6, "13#3");
        // With no 6 and no empty column left, the click changes nothing.
        play("click 0 0");
        Assert.Equal(new[] { "5#4" }, column(0));
    }

    [Fact]
    public void stockDealsTenCardsAndTheNextPileWaitsASecond() {
        CanvasGame g = start(0);
        // One frame after the deal, four piles remain and the new top pile has no Button yet. It
        // gets one only after the host settles.
        Host.execute("stock");
        Host.frame(Host.FRAME);
        Assert.Equal(4, g.piloTapat.childCount);
        Assert.Null(g.piloTapat.GetChild(3).GetComponent<Button>());
        Host.waitIdle();
        Assert.NotNull(g.piloTapat.GetChild(3).GetComponent<Button>());
        Assert.All(Enumerable.Range(0, 10), n => Assert.NotEqual("##", column(n)[column(n).Length - 1]));
        // Four more deals use up the stock: the 54 cards dealt at the start plus 5 piles of 10
        // make 104.
        for (int i = 0; i < 4; i++) {
            play("stock");
        }
        Assert.Equal(0, g.piloTapat.childCount);
        Assert.Equal(104, g.GetComponentsInChildren<CardMono>().Length);
    }

    [Fact]
    public void completedRunIsRemovedAndItsAceShown() {
        CanvasGame g = start(1);
        // sequence(13, 2, 3) gives 13#3 down to 2#3, twelve cards, laid on one face-down card.
        arrange(0, new[] { "##" }.Concat(sequence(13, 2, 3)).ToArray());
        arrange(1, "1#3");
        // The ace completes king to ace in suit 3, so all 13 cards leave and the face-down card
        // turns up. The score becomes 155 and the first finished-pile image shows the ace sprite.
        play("drag 1 0 0");
        Assert.Single(column(0));
        Assert.NotEqual("##", column(0)[0]);
        Assert.Equal("155", g.textPunts.text);
        Assert.True(g.imagesPiloFinal[0].enabled);
        Assert.Equal("1#3", g.imagesPiloFinal[0].sprite.name);
        Assert.Contains("Runs removed 1", Host.screen());
    }

    [Fact]
    public void runOfMixedSuitsStays() {
        start(2);
        // The 1#2 ends a 13-card run whose other cards are suit 3, so nothing is removed.
        arrange(0, sequence(13, 2, 3));
        arrange(1, "1#2");
        play("drag 1 0 0");
        Assert.Equal(13, column(0).Length);
        // Here the king is the odd suit, and the run stays as well.
        arrange(2, new[] { "13#1" }.Concat(sequence(12, 2, 2)).ToArray());
        arrange(3, "1#2");
        play("drag 3 0 2");
        Assert.Equal(13, column(2).Length);
    }

    [Fact]
    public void lastRunWinsSavesTheGameAndLoadsTheFinishScene() {
        CanvasGame g = start(2);
        // Emptying columns 2 to 9 makes the completing drag the last move on the board.
        for (int n = 2; n < 10; n++) {
            arrange(n);
        }
        arrange(0, sequence(13, 2, 1));
        arrange(1, "1#1");
        // A score of 400 before the move is expected to be saved as 500, both as the points and as
        // mode 2's best, with one move and one win recorded.
        g.textPunts.text = "400";
        play("drag 1 0 0");
        Assert.Equal(500, GamePref.getPoints());
        Assert.Equal(1, GamePref.getMovements());
        Assert.Equal(1, GamePref.getWinMatches(2));
        Assert.Equal(500, GamePref.getMaxPoints(2));
        Assert.Contains("FINISH", output.ToString());
        Assert.Contains("Ads: ShowInterstitial", output.ToString());
        Assert.NotNull(GameObject.Find("CanvasFinish"));
    }

    [Fact]
    public void overTheCapOnlyAKingToAceRunMayBeCompleted() {
        CanvasGame g = start(0);
        // Column 0 holds 8 face-down cards plus K to 2 of suit 4, 20 cards in all, and still
        // accepts the ace because it completes a run.
        arrange(0, Enumerable.Repeat("##", 8).Concat(sequence(13, 2, 4)).ToArray());
        arrange(1, "1#4");
        // A 20-card column refuses a 5 on its 6, while the 19-card column set up next accepts it.
        arrange(2, Enumerable.Repeat("##", 19).Concat(new[] { "6#4" }).ToArray());
        arrange(3, "5#4");
        Assert.True(g.isPiloPossible(0, g.pilonsTauler[1].GetChild(0), false, false));
        Assert.False(g.isPiloPossible(2, g.pilonsTauler[3].GetChild(0), false, false));
        arrange(2, Enumerable.Repeat("##", 18).Concat(new[] { "6#4" }).ToArray());
        Assert.True(g.isPiloPossible(2, g.pilonsTauler[3].GetChild(0), false, false));
        // A king of another suit at the head means the ace would not complete a run, so it is
        // refused.
        arrange(0, Enumerable.Repeat("##", 8).Concat(new[] { "13#3" }).Concat(sequence(12, 2, 4)).ToArray());
        Assert.False(g.isPiloPossible(0, g.pilonsTauler[1].GetChild(0), false, false));
        arrange(0, Enumerable.Repeat("##", 9).Concat(sequence(12, 2, 4)).ToArray());
        // Turns the ninth card, at index 8, into a face-down 13#4, using sprite 13×(4−1)+13−1 =
        // 51. A face-down king does not count, so the ace is still refused.
        Host.card(0, 8).GetComponent<CardMono>().setValues(new Card(13, 4), g.spriteCartes[51], false);
        Assert.False(g.isPiloPossible(0, g.pilonsTauler[1].GetChild(0), false, false));
    }
}
