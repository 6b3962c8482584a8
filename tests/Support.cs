/*
 * Gives every test a fresh environment in the constructor and, in Dispose, quits the engine and
 * restores the real console. start loads a mode's scene, while play and run advance the host by a
 * command or by frames. column reads one column back from the host's screen text and arrange
 * rebuilds one, so a test can set up any position and then check it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets its own data folder, an English Android device and captured output.
public abstract class PlayerTest : IDisposable {
    /// <summary>
    /// This is captured when the type loads, before any test redirects Console, so Dispose can put
    /// the real writer back.
    /// </summary>
    private static readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    static PlayerTest() {
        // Registers the scenes once, before the first test instance is built.
        Scenes.register();
    }

    protected PlayerTest() {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        Environment.SetEnvironmentVariable("UNITY_INSTALLER_NAME", null);
        CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
        // From here on, every console line, host logs included, lands in output for the
        // assertions.
        Console.SetOut(output);
    }

    public void Dispose() {
        // The engine quits while output is still captured, and only then is the console restored.
        Engine.Quit();
        Console.SetOut(console);
    }

    /// <summary>
    /// The object is looked up by name on each access, so it follows whichever scene is loaded.
    /// </summary>
    protected static CanvasGame game { get { return GameObject.Find("CanvasGame").GetComponent<CanvasGame>(); } }

    protected static CanvasGame start(int mode) {
        SceneManagerZenberio.goToScene(mode);
        // Waits until the host is idle so the deal has finished before the test reads the board.
        Host.waitIdle();
        return game;
    }

    protected static void run(float seconds) {
        // Steps whole frames until at least the given number of seconds has passed.
        for (float t = 0; t < seconds; t += Host.FRAME) {
            Host.frame(Host.FRAME);
        }
    }

    protected static void play(string command) {
        Host.execute(command);
        Host.waitIdle();
    }

    protected static string[] column(int n) {
        // Finds the column's screen line, named Pilo plus a two-digit number, such as Pilo03
        // followed by its cards. An empty column's line is the bare name, which gives an empty
        // array after Skip(1).
        return Host.screen().Split('\n').First(line => line.StartsWith("Pilo" + n.ToString("00") + " ") || line.Trim() == "Pilo" + n.ToString("00")).Trim().Split(' ').Skip(1).ToArray();
    }

    // Lays the column out anew with cards from the scene's own prefab, "##" face down.
    protected static void arrange(int n, params string[] cards) {
        CanvasGame g = game;
        Transform parent = g.pilonsTauler[n];
        // Destroying the bottom card also removes every card stacked on it, because each card is
        // the child of the one below. Waiting lets the destroy finish before new cards are added.
        if (parent.childCount > 0) {
            UnityEngine.Object.Destroy(parent.GetChild(0).gameObject);
            Host.waitIdle();
        }
        foreach (string text in cards) {
            Card card = new Card(text == "##" ? "1#1" : text);
            GameObject c = UnityEngine.Object.Instantiate(g.prefabCarta, parent);
            // The sprite index is 13×(suit−1)+number−1, so 5#4 uses sprite 43.
            c.GetComponent<CardMono>().setValues(card, g.spriteCartes[13 * (card.pal - 1) + card.numero - 1], text != "##");
            c.name = "Card" + card;
            // Each card becomes the parent of the next, which builds the nested stack.
            parent = c.transform;
        }
        // Refreshes Draggable state for the new layout.
        g.updateDraggables();
        Host.waitIdle();
    }

    protected static string[] sequence(int from, int to, int pal) {
        // Counts down from "from" to "to": sequence(13, 2, 3) is Range(2, 12) reversed, giving
        // 13#3 down to 2#3.
        return Enumerable.Range(to, from - to + 1).Reverse().Select(n => n + "#" + pal).ToArray();
    }

    protected static void finish(int mode, int points) {
        GamePref.saveGameMode(mode);
        GamePref.savePoints(points);
        GamePref.saveMovements(120);
        GamePref.saveTime("03:20");
        GamePref.increaseWinMatches();
        GamePref.saveMaxPoints(points);
        SceneManager.LoadScene(SceneManagerZenberio.FinishScene);
        Host.waitIdle();
    }
}
