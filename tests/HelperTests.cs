/*
 * Checks the static helpers that sit outside the game rules, from opening links and sharing to
 * timers, speech, stored preferences and card values. Platform and installer are switched through
 * environment variables, which stay set for the rest of a test until the PlayerTest constructor
 * resets them for the next one. Opened URLs, started intents and share sheets are read back from
 * the captured console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : PlayerTest {

    [Fact]
    public void emailAndStoreLinksOpenTheirUrls() {
        Util.SendEmail("Hola");
        // The mailto link carries a subject and a body made of the message, the package id, the
        // language and an app name and version line. It is URL-encoded, so spaces become %20 and
        // line breaks become %0D%0A.
        Assert.Contains("OpenURL mailto:support@sample-studio.example?subject=Game%20bugs&body=Hola%0D%0Acom.samplestudio.patience%0D%0Aen%0D%0A%0D%0A---%20Patience%201.0%20---%0D%0A%0D%0A", output.ToString());
        // With no installer set, rating goes to the default store link for this package.
        Util.goToRateApp();
        Environment.SetEnvironmentVariable("UNITY_INSTALLER_NAME", "com.amazon.venezia");
        // An installer with its own store sends goToRateApp to that store's scheme, using the
        // package passed in.
        Util.goToRateApp("com.other.app");
        // An installer id with no link of its own falls back to the default store link.
        Environment.SetEnvironmentVariable("UNITY_INSTALLER_NAME", "com.sec.android.app.samsungapps");
        Util.goToRateThisApp();
        // On the iPhone player, both rating and the developer page use the Apple store links.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        Util.goToRateThisApp();
        Util.goToMyAPPs();
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "LinuxPlayer");
        Util.goToRateThisApp();
        Util.goToURL("https://example.org/");
        // Skip(1) drops the mailto line, so the expected list follows the calls from the first
        // goToRateApp onward, in call order.
        Assert.Equal(new[] {
            "market://details?id=com.samplestudio.patience", "amzn://apps/android?p=com.other.app", "market://details?id=com.samplestudio.patience",
            "itms-apps://itunes.apple.com/app/id0000000000", "https://itunes.apple.com/es/developer/sample-studio/id0000000000",
            "market://search?q=pub:Sample+Studio", "https://example.org/" },
            output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL ")).Skip(1).Select(l => l.Substring(8).Trim()));
    }

    [Fact]
    public void shareSendsTheTextAndLinkThroughTheIntentOrTheIosSheet() {
        // On Android, sharing starts a plain-text SEND intent whose text is the message followed
        // by the store link for the package.
        Util.share("Hi");
        Assert.Contains("startActivity Intent { act=android.intent.action.SEND typ=text/plain android.intent.extra.TEXT=Hi https://play.google.com/store/apps/details?id=com.samplestudio.patience }", output.ToString());
        Util.shareWithScreenShot("Hi");
        string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        byte[] bytes = File.ReadAllBytes(png);
        Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, bytes.Skip(16).Take(8));
        Assert.Contains("android.intent.extra.STREAM=file://" + png + " android.intent.extra.TEXT=Hi ", output.ToString());
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        // On the iPhone player, share with no text puts a default sentence and the app store link
        // into the share sheet.
        Util.share();
        Assert.Contains("iOS share sheet: I have just won a game of Patience. Can you beat my score? https://itunes.apple.com/app/id0000000000", output.ToString());
    }

    [Fact]
    public void utilFindsObjectsAppsAndKeepsTheScreenOn() {
        start(0);
        Util.screenOn();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Util.screenOff();
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        // Lookup by name returns the named object's component. A name not found in the scene gives
        // null and logs a message.
        Assert.Same(game, Util.findByNameAndObject<CanvasGame>("CanvasGame"));
        Assert.Null(Util.findByNameAndObject<CanvasGame>("TextFinish"));
        Assert.Contains("No se ha encontrado el GameObject con el nombre TextFinish", output.ToString());
        // Only this game's own package counts as installed, and nothing does on the iPhone player.
        Assert.True(Util.isAppInstalled("com.samplestudio.patience"));
        Assert.False(Util.isAppInstalled("com.other.app"));
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        Assert.False(Util.isAppInstalled("com.samplestudio.patience"));
        Assert.Equal(new[] { 1, 2, 3 }, Util.addElementToArray(new[] { 1, 2 }, 3));
    }

    [Fact]
    public void toastShowsOneAtATimeAndDelayedActionsWaitOnTheFrameClock() {
        CanvasGame g = start(0);
        // A second toast sent while the first is showing does not appear, so only one Toast-tagged
        // object exists.
        Util.showToast(g, "Hola", 1f);
        Util.showToast(g, "Adeu", 1f);
        Assert.Equal("Hola", GameObject.FindGameObjectsWithTag("Toast").Single().transform.Find("Toast").Find("TextToast").GetComponent<Text>().text);
        bool done = false;
        // The action waits 0.5 s of frame time: it has not run after 0.4 s and has run after about
        // 0.6 s in total.
        Util.delayAction(g, 0.5f, () => done = true);
        run(0.4f);
        Assert.False(done);
        run(0.2f);
        Assert.True(done);
        // Once the host is idle, the 1 s toast has gone.
        Host.waitIdle();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Toast"));
    }

    [Fact]
    public void stringUtilTrimsCountsAndShuffles() {
        Assert.Equal("Hola", StringUtil.firstCapital("hola"));
        Assert.Equal("", StringUtil.firstCapital(null));
        // A trailing space is trimmed and three dots are kept, while one or two final dots are
        // removed.
        Assert.Equal(new[] { "Hola...", "Hola", "Hola", "Hola" }, new[] { "Hola... ", "Hola..", "Hola.", "Hola" }.Select(StringUtil.deleteFinalDOT));
        // Count returns how often the separator occurs, which is 2 in a#b#c.
        Assert.Equal(2, StringUtil.Count("a#b#c", "#"));
        Assert.InRange(StringUtil.GetLetterRandom(), 'a', 'z');
        List<string> words = new List<string> { "a", "b", "c", "d" };
        // The shuffles may reorder elements but must keep every one, so the test compares the
        // sorted result.
        StringUtil.shuffleList(words);
        Assert.Equal(new[] { "a", "b", "c", "d" }, words.OrderBy(w => w));
        int[] numbers = Enumerable.Range(0, 20).ToArray();
        StringUtil.Shuffle(numbers);
        Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));
        GameObject button = new GameObject("Button", typeof(Button));
        // With no Text under the button the result is empty, and adding a child Label with a Text
        // supplies the text.
        Assert.Equal("", StringUtil.getButtonText(button.GetComponent<Button>()));
        Scenes.child(button, "Label", Vector3.zero, typeof(Text)).GetComponent<Text>().text = "OK";
        Assert.Equal("OK", StringUtil.getButtonText(button.GetComponent<Button>()));
    }

    [Fact]
    public void timerCountsDownToItsEnd() {
        GameObject g = new GameObject("Timer", typeof(Text), typeof(Image), typeof(Timer));
        Timer timer = g.GetComponent<Timer>();
        timer.textTime = g.GetComponent<Text>();
        timer.timeBar = g.GetComponent<Image>();
        Image background = Scenes.child(g, "Background", Vector3.zero, typeof(Image)).GetComponent<Image>();
        // A three-second timer shows 03. After 1.15 s the display reads 01 while
        // getSecondsToFinish still reports 2.
        timer.timeSeconds = 3;
        timer.startTime();
        Assert.Equal("03", timer.textTime.text);
        run(1.15f);
        Assert.Equal("01", timer.textTime.text);
        Assert.Equal(2, timer.getSecondsToFinish());
        // While paused, a second of frames leaves the remaining time at 2.
        timer.pause();
        run(1f);
        Assert.Equal(2, timer.getSecondsToFinish());
        // upTime adds two seconds and quitPause runs as a coroutine, so the countdown resumes and
        // reaches 00. It then holds at 00 and the bar turns the FF7676 colour.
        timer.upTime(2);
        timer.StartCoroutine(timer.quitPause());
        run(2.5f);
        Assert.Equal("01", timer.textTime.text);
        run(2f);
        Assert.Equal("00", timer.textTime.text);
        run(1f);
        Assert.Equal("00", timer.textTime.text);
        Assert.Equal(ColorUtil.hexToColor("FF7676"), timer.timeBar.color);
        // setBackgroundColor paints the child named Background, not the bar.
        timer.setBackgroundColor(new Color(0, 0, 1));
        Assert.Equal(new Color(0, 0, 1), background.color);
        timer.setBarColor(new Color(1, 0, 0));
        Assert.Equal(new Color(1, 0, 0), timer.timeBar.color);
        Assert.Equal(new Color(1, 118 / 255f, 118 / 255f), ColorUtil.hexToColor("FF7676"));
    }

    [Fact]
    public void textToSpeechSpeaksInTheGamesLanguageWhileSoundIsOn() {
        TextToSpeechZenberio tts = TextToSpeechZenberio.instance;
        string wav = Path.Combine(Application.persistentDataPath, "speech.wav");
        // With sound off, read produces no file.
        tts.read("hola");
        Assert.False(File.Exists(wav));
        // saveSound(true) turns sound on, and speech then follows the UI culture, which is set to
        // Spanish here.
        tts.saveSound(true);
        Assert.True(ComponentSo.isSound());
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("es-ES");
        tts.inicializeSpeaker();
        // Speech is written to speech.wav asynchronously, so the loop polls up to 100 times at 100
        // ms, ten seconds in all, before asserting.
        tts.readTraduccion("compartir_punts");
        for (int i = 0; i < 100 && !File.Exists(wav); i++) {
            System.Threading.Thread.Sleep(100);
        }
        Assert.True(File.Exists(wav));
        Assert.Equal("espeak-ng", tts.getEngineName());
    }

    [Fact]
    public void gamePrefsLastBetweenRuns() {
        string path = Application.persistentDataPath;
        GamePref.saveGameMode(GamePref.PALS_4);
        GamePref.savePoints(320);
        GamePref.saveTime("01:05");
        GamePref.increaseWinMatches();
        GamePref.saveMaxPoints(320);
        // A lower max score does not replace the stored 320.
        GamePref.saveMaxPoints(100);
        GamePref.saveEsVip(true);
        GamePref.saveUserVsName("Anna");
        // A fresh folder has no saved mode, so the mode reads as PALS_1. Switching back to the
        // first folder restores every saved value.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Assert.Equal(GamePref.PALS_1, GamePref.getGameMode());
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
        // PALS_4 reads back as 2, and win matches are counted per mode.
        Assert.Equal(new object[] { 2, 320, "01:05", 1, 320, true, "Anna" },
            new object[] { GamePref.getGameMode(), GamePref.getPoints(), GamePref.getTime(), GamePref.getWinMatches(2), GamePref.getMaxPoints(), GamePref.isVip(), GamePref.getUserVsName() });
        // With nothing saved, progress is the single byte '#'.
        Assert.Equal(new byte[] { (byte)'#' }, GamePref.getProgress());
    }

    [Fact]
    public void cardsParseCompareAndEqualByValue() {
        Card card = new Card("7#3");
        Assert.Equal("7#3", card.ToString());
        Assert.Equal(new Card(7, 3), card);
        Assert.Equal(new Card(7, 3).GetHashCode(), card.GetHashCode());
        Assert.NotEqual(new Card(3, 7), card);
        // Ordering goes by suit first and number second, which puts 13#1 before 1#3 before 7#3.
        Assert.Equal(new[] { "13#1", "1#3", "7#3" }, new[] { card, new Card(1, 3), new Card(13, 1) }.OrderBy(c => c).Select(c => c.ToString()));
        // A '-' separator fails to parse and throws FormatException.
        Assert.Throws<FormatException>(() => new Card("7-3"));
    }
}
