// Stand-in for the text-to-speech plug-in, handed on to Debian's espeak-ng: each text is spoken
// into a WAV file under Application.persistentDataPath.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public class EasyTTSUtil {
    private static string voice = "en";
    private static Process speech;

    // espeak-ng names its voices by language: "es-ES" takes "es".
    public static void Initialize(string locale, string engine) {
        voice = locale.Split('-')[0].ToLowerInvariant();
    }

    public static void SpeechAdd(string text) {
        ProcessStartInfo start = new ProcessStartInfo("espeak-ng") { RedirectStandardError = true };
        foreach (string arg in new[] { "-v", voice, "-w", Path.Combine(Application.persistentDataPath, "speech.wav"), "--", text }) {
            start.ArgumentList.Add(arg);
        }
        speech = Process.Start(start);
    }

    public static void StopSpeech() {
        if (speech != null && !speech.HasExited) {
            speech.Kill();
        }
    }

    public static void Stop() {
        StopSpeech();
    }

    public static void OpenTTSSetting() {
        Console.WriteLine("TTS settings");
    }

    public static string GetDefaultEngineName() {
        return "espeak-ng";
    }
}
