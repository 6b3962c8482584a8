// The console host: it does the engine's part. It loads the scenes, runs the frames in real time,
// takes a typed command once the effects of the one before have finished, delivers it as Unity's
// event system would, and prints the screen as text.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Fixed step for waitIdle: 60 frames make one second of game time.
/// </summary>
public static class Host {
    public const float FRAME = 1f / 60;
    /// <summary>
    /// Last seen state of textFinish, so the screen prints once each time it turns active.
    /// </summary>
    private static bool finishShown;

    public static void Main(string[] args) {
        // Builders must be registered before goToScene loads a scene; goToScene also saves the
        // mode it is given.
        Scenes.register();
        SceneManagerZenberio.goToScene(args.Length > 0 ? int.Parse(args[0]) : GamePref.getGameMode());
        BlockingCollection<string> lines = new BlockingCollection<string>();
        // ReadLine blocks, so it runs on a background thread that feeds a queue while frames keep
        // running; IsBackground lets the process end when Main returns.
        new Thread(() => {
            for (string line; (line = Console.ReadLine()) != null;) {
                lines.Add(line);
            }
            // IsCompleted turns true only once input has ended and every queued line has been
            // taken.
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Stopwatch clock = Stopwatch.StartNew();
        bool shown = false;
        while (true) {
            frame((float)clock.Elapsed.TotalSeconds);
            clock.Restart();
            // While effects run, frames step every 10 ms and no line is read; the first idle pass
            // prints the screen, and later idle passes wait up to 10 ms for a command.
            if (!isIdle()) {
                shown = false;
                Thread.Sleep(10);
            } else if (!shown) {
                Console.WriteLine(screen());
                shown = true;
            } else if (lines.TryTake(out string line, 10)) {
                // The screen prints again once this command's effects end.
                shown = false;
                if (!execute(line)) {
                    return;
                }
            } else if (lines.IsCompleted) {
                execute("quit");
                return;
            }
        }
    }

    // One frame; the game screen is printed once when textFinish shows, before the finish scene loads.
    public static void frame(float deltaTime) {
        Engine.Frame(deltaTime);
        GameObject canvas = GameObject.Find("CanvasGame");
        // A missing CanvasGame leaves the flag unchanged.
        if (canvas != null && canvas.GetComponent<CanvasGame>().textFinish.activeSelf != finishShown) {
            finishShown = !finishShown;
            if (finishShown) {
                Console.WriteLine(screen());
            }
        }
    }

    public static bool isIdle() {
        // Idle needs the engine not busy and no object carrying any of the three effect
        // components.
        return !Engine.busy && new[] { typeof(MoveEffectTirar), typeof(GirarEffectCarta), typeof(CoinEffect) }.All(t => UnityEngine.Object.FindObjectsOfType(t).Length == 0);
    }

    // Runs frames of FRAME seconds, not in real time, until the effects have finished.
    public static void waitIdle() {
        // At least one frame runs even when already idle; the cap of 100000 frames is about 1667
        // seconds of game time.
        int frames = 0;
        do {
            frame(FRAME);
        } while (!isIdle() && ++frames < 100000);
    }

    public static Transform card(int column, int row) {
        // Row 0 is the pile's first child and each next row is the child of the one before, so
        // card(2, 1) is the child of Pilo02's first child.
        Transform card = GameObject.Find("CanvasGame").GetComponent<CanvasGame>().pilonsTauler[column].GetChild(0);
        for (int i = 0; i < row; i++) {
            card = card.GetChild(0);
        }
        return card;
    }

    private static void click(GameObject target) {
        // ExecuteHierarchy sends the click to the first object, from target upward, that has a
        // click handler.
        ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(target, new PointerEventData { position = target.transform.position }, (h, d) => h.OnPointerClick(d));
    }

    // Returns false at quit.
    public static bool execute(string line) {
        // Dropping empty entries keeps extra spaces from changing the word count that picks the
        // command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            if (words.Length == 4 && words[0] == "drag") {
                drag(card(int.Parse(words[1]), int.Parse(words[2])).gameObject, int.Parse(words[3]));
            } else if (words.Length == 3 && words[0] == "click") {
                click(card(int.Parse(words[1]), int.Parse(words[2])).gameObject);
            } else if (words.Length == 2 && words[0] == "click") {
                click(GameObject.Find(words[1]));
            } else if (line.Trim() == "stock") {
                Transform piloTapat = GameObject.Find("CanvasGame").GetComponent<CanvasGame>().piloTapat;
                click(piloTapat.GetChild(piloTapat.childCount - 1).gameObject);
            } else if (line.Trim() == "quit") {
                Engine.Quit();
                return false;
            } else {
                Console.WriteLine("Commands: drag C R D | click C R | click NAME | stock | quit");
            }
        } catch (Exception e) when (e is FormatException || e is ArgumentException || e is NullReferenceException) {
            Console.WriteLine("Nothing there: " + line);
        }
        return true;
    }

    // Begin drag, drag, drop on the column's drop zone, end drag, as Unity's event system sends them.
    private static void drag(GameObject card, int column) {
        PointerEventData data = new PointerEventData { position = card.transform.position };
        // The object whose handler took the begin-drag becomes pointerDrag; with none, no further
        // event is sent.
        data.pointerDrag = ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(card, data, (h, d) => h.OnBeginDrag(d));
        if (data.pointerDrag != null) {
            // Column 3 looks up DropZone03, the name Scenes.many gives; with no such zone the
            // position stays on the card and no drop is sent, but end drag still is.
            GameObject zone = GameObject.Find("DropZone" + column.ToString("00"));
            data.pointerEnter = zone;
            data.position = zone == null ? data.position : (Vector2)zone.transform.position;
            ExecuteEvents.ExecuteHierarchy<IDragHandler>(data.pointerDrag, data, (h, d) => h.OnDrag(d));
            if (zone != null) {
                ExecuteEvents.ExecuteHierarchy<IDropHandler>(zone, data, (h, d) => h.OnDrop(d));
            }
            ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(data.pointerDrag, data, (h, d) => h.OnEndDrag(d));
        }
    }

    public static string screen() {
        StringBuilder s = new StringBuilder();
        GameObject canvas = GameObject.Find("CanvasGame");
        if (canvas != null) {
            CanvasGame game = canvas.GetComponent<CanvasGame>();
            s.AppendLine("Points " + game.textPunts.text + "   Moves " + game.textMoviments.text + "   Time " + game.textTemps.text);
            // Runs removed counts the enabled PiloFinal images; Scenes disables all eight at
            // start.
            s.AppendLine("Stock " + game.piloTapat.childCount + "   Runs removed " + game.imagesPiloFinal.Count(i => i.enabled) + (game.textFinish.activeSelf ? "   FINISH" : ""));
            foreach (Transform pilo in game.pilonsTauler) {
                s.Append(pilo.name);
                for (Transform c = pilo; c.childCount > 0;) {
                    c = c.GetChild(0);
                    // A card whose sprite name starts with back prints as ##, any other card as
                    // its CardMono's string.
                    s.Append(c.GetComponent<Image>().sprite.name.StartsWith("back") ? " ##" : " " + c.GetComponent<CardMono>());
                }
                s.AppendLine();
            }
        }
        GameObject finishCanvas = GameObject.Find("CanvasFinish");
        if (finishCanvas != null) {
            CanvasFinish finish = finishCanvas.GetComponent<CanvasFinish>();
            s.AppendLine("Finish: points " + finish.textNPoints.text + "   moves " + finish.textNMovements.text + "   time " + finish.textNTime.text + "   coins " + finish.textCoins.text + "   wins " + finish.textFinish.text);
            for (int i = 0; i < finish.imagesMode.Length; i++) {
                // Lit needs an alpha of exactly 1; current means imageModeJoc shows that mode's
                // sprite.
                s.AppendLine("Mode " + i + ": wins " + finish.textFinishMode[i].text + "   best " + finish.textPointsMode[i].text + (finish.imagesMode[i].color.a == 1 ? "   lit" : "") + (finish.imageModeJoc.sprite == finish.imagesModeJoc[i] ? "   current" : ""));
            }
            s.AppendLine("Buttons: leaderboard achievements share next");
        }
        return s.ToString();
    }
}
