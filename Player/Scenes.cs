// Builds the game's scenes as the engine would load them, with what the scripts look up or are
// handed in the inspector. Art is blank: sprites carry only a name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Gap between pile columns: pile i sits at x = 1.5 × i, so Pilo03 is at 4.5.
    /// </summary>
    private const float AMPLADA_PILO = 1.5f;

    public static void register() {
        // Ties each scene name to the method that builds it.
        SceneManager.AddScene(SceneManagerZenberio.GameScene, buildGame);
        SceneManager.AddScene(SceneManagerZenberio.FinishScene, buildFinish);
        // The toast canvas is tagged Toast and holds Toast, which holds TextToast; it and the card
        // and coin prefabs go into Resources under the names that Resources.Load is later given.
        GameObject toast = new GameObject("CanvasToast", typeof(RectTransform)) { tag = "Toast" };
        child(child(toast, "Toast", Vector3.zero), "TextToast", Vector3.zero, typeof(Text));
        Resources.Add("CanvasToast", toast);
        Resources.Add("Carta", new GameObject("Carta", typeof(RectTransform), typeof(Image), typeof(CardMono), typeof(Animator)));
        Resources.Add("Coin", new GameObject("Coin", typeof(RectTransform), typeof(Image), typeof(CoinEffect)));
    }

    public static GameObject child(GameObject parent, string name, Vector3 position, params Type[] components) {
        // RectTransform comes first on every object, so each one is a UI object; a null parent
        // makes a root object, and the position is set after parenting.
        GameObject g = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        g.transform.SetParent(parent == null ? null : parent.transform);
        g.transform.position = position;
        return g;
    }

    private static T[] many<T>(GameObject parent, string name, int count, Func<int, Vector3> position) where T : Component {
        // Names take a two-digit index, so "Pilo" with a count of 10 makes Pilo00 to Pilo09, each
        // placed at position(i).
        return Enumerable.Range(0, count).Select(i => child(parent, name + i.ToString("00"), position(i), typeof(T)).GetComponent<T>()).ToArray();
    }

    private static Text text(GameObject parent, string name, string value) {
        Text t = child(parent, name, Vector3.zero, typeof(Text)).GetComponent<Text>();
        t.text = value;
        return t;
    }

    private static void buildGame() {
        GameObject canvas = child(null, "CanvasGame", Vector3.zero, typeof(CanvasGame), typeof(AudioSource));
        CanvasGame game = canvas.GetComponent<CanvasGame>();
        // getSprite reads suit by suit, then rank.
        game.spriteCartes = Enumerable.Range(0, 52).Select(i => new Sprite { name = (i % 13 + 1) + "#" + (i / 13 + 1) }).ToArray();
        // Named back so that Host.screen prints cards showing it as ##; the card prefab below
        // starts with it.
        game.spriteBack = new Sprite { name = "back" };
        game.prefabCarta = (GameObject)Resources.Load("Carta");
        game.prefabCarta.GetComponent<Image>().sprite = game.spriteBack;
        game.prefabCarta.GetComponent<Animator>().enabled = false;
        // Piles and drop zones take the same x positions, so DropZone i lies over Pilo i; each
        // zone gets the canvasGame reference that the inspector would set.
        game.pilonsTauler = many<Image>(canvas, "Pilo", 10, i => new Vector3(i * AMPLADA_PILO, 0)).Select(image => image.transform).ToArray();
        game.pilonsDropZone = many<DropZoneCartaPilo>(canvas, "DropZone", 10, i => new Vector3(i * AMPLADA_PILO, 0)).Select(zone => {
            zone.canvasGame = game;
            return zone.transform;
        }).ToArray();
        GameObject piloTapat = child(canvas, "PiloTapat", new Vector3(0, 10));
        game.piloTapat = piloTapat.transform;
        // Eleven stock slots step by 0.1 in x and eight finished-run slots sit on a row at y 12;
        // all of them start disabled.
        game.imagesPiloTapat = many<Image>(piloTapat, "PiloTapat", 11, i => new Vector3(i * 0.1f, 10));
        game.pilonsTapat = game.imagesPiloTapat.Select(image => image.transform).ToArray();
        game.imagesPiloFinal = many<Image>(canvas, "PiloFinal", 8, i => new Vector3(i * AMPLADA_PILO, 12));
        foreach (Image image in game.imagesPiloTapat.Concat(game.imagesPiloFinal)) {
            image.enabled = false;
        }
        foreach (Image image in game.imagesPiloFinal) {
            // Each finished-run slot also gets an Animator, left disabled.
            image.gameObject.AddComponent<Animator>().enabled = false;
        }
        game.textPunts = text(canvas, "TextPunts", "0");
        game.textMoviments = text(canvas, "TextMoviments", "0");
        game.textTemps = text(canvas, "TextTemps", "00:00");
        // TextFinish starts inactive; Host.frame prints the screen when it becomes active.
        game.textFinish = text(canvas, "TextFinish", "Finish!").gameObject;
        game.textFinish.SetActive(false);
        game.audioSource = canvas.GetComponent<AudioSource>();
        // The card-flip sound is a blank clip that carries only its name.
        game.flipCard = new AudioClip { name = "flipCard" };
    }

    private static void buildFinish() {
        GameObject canvas = child(null, "CanvasFinish", Vector3.zero, typeof(CanvasFinish));
        CanvasFinish finish = canvas.GetComponent<CanvasFinish>();
        finish.textCoins = text(canvas, "TextCoins", "");
        finish.textNPoints = text(canvas, "TextNPoints", "");
        finish.textNMovements = text(canvas, "TextNMovements", "");
        finish.textNTime = text(canvas, "TextNTime", "");
        finish.textFinish = text(canvas, "TextFinish", "");
        // Four modes, each with a wins text and a best-points text that start as -.
        finish.textFinishMode = Enumerable.Range(0, 4).Select(i => text(canvas, "TextFinishMode" + i, "-")).ToArray();
        finish.textPointsMode = Enumerable.Range(0, 4).Select(i => text(canvas, "TextPointsMode" + i, "-")).ToArray();
        finish.imagesMode = many<Image>(canvas, "ImageMode", 4, i => new Vector3(i, -4));
        foreach (Image image in finish.imagesMode) {
            // Alpha 0.5 keeps every mode from reading as lit in Host.screen until its alpha is set
            // to 1.
            image.color = new Color(1, 1, 1, 0.5f);
            image.gameObject.AddComponent<Animator>().enabled = false;
        }
        finish.gameObjectModes = finish.imagesMode.Select(image => image.gameObject).ToArray();
        // One blank sprite per mode; Host.screen calls a mode current when imageModeJoc holds that
        // mode's sprite.
        finish.imagesModeJoc = Enumerable.Range(0, 4).Select(i => new Sprite { name = "ModeJoc" + i }).ToArray();
        finish.imageModeJoc = child(canvas, "ImageModeJoc", Vector3.zero, typeof(Image)).GetComponent<Image>();
        finish.coinEffectPref = (GameObject)Resources.Load("Coin");
        finish.paquetCoin = child(canvas, "PaquetCoin", new Vector3(0, -2), typeof(Image));
        finish.coinsNewCoins = child(canvas, "CoinsNewCoins", new Vector3(0, -2));
        finish.coinsUpMeter = child(canvas, "CoinsUpMeter", new Vector3(4, 6));
        // The buttons are named as the finish screen lists them, so a command such as click next
        // finds one by name and its onClick runs the CanvasFinish method.
        button(canvas, "leaderboard", finish.openLeaderBoard);
        button(canvas, "achievements", finish.openAchivements);
        button(canvas, "share", finish.sharePoints);
        button(canvas, "next", finish.buttonClickSiguiente);
    }

    private static void button(GameObject parent, string name, Action onClick) {
        child(parent, name, Vector3.zero, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);
    }
}
