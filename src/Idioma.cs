/*
 * getText finds a key's table in textos, then takes the entry for the code that getIdioma picks
 * from the system language, and falls back to the English entry. The one key, compartir_punts, has
 * eight languages, and its #appname mark is left in the text as is.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's language, from the system language, and its texts. A language without a text falls
/// back to English, and an unknown key gives the key itself.
/// </summary>
public class Idioma {

    private static readonly Dictionary<string, Dictionary<string, string>> textos = new Dictionary<string, Dictionary<string, string>> {
        { "compartir_punts", new Dictionary<string, string> {
            { "en", "I have just won a game of #appname. Can you beat my score?" },
            { "es", "Acabo de ganar una partida de #appname. ¿Puedes superar mi puntuación?" },
            { "ca", "Acabo de guanyar una partida de #appname. Pots superar la meva puntuació?" },
            { "fr", "Je viens de gagner une partie de #appname. Peux-tu battre mon score ?" },
            { "it", "Ho appena vinto una partita a #appname. Riesci a battere il mio punteggio?" },
            { "pt", "Acabei de ganhar um jogo de #appname. Consegues bater a minha pontuação?" },
            { "de", "Ich habe gerade eine Partie #appname gewonnen. Schaffst du mehr Punkte?" },
            { "hu", "Most nyertem egy #appname játékot. Meg tudod dönteni a pontszámomat?" },
        } },
    };

    /// <summary>
    /// Only the seven listed languages get their own code; English and any other language give en.
    /// </summary>
    public static string getIdioma() {
        switch (Application.systemLanguage) {
            case SystemLanguage.Spanish:
                return "es";
            case SystemLanguage.Catalan:
                return "ca";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Hungarian:
                return "hu";
        }
        return "en";
    }

    public static string getText(string key) {
        Dictionary<string, string> texts;
        if (!textos.TryGetValue(key, out texts)) {
            return key;
        }
        string text;
        // Every table needs an en entry, since texts["en"] is read without a check when the
        // language is missing.
        return texts.TryGetValue(getIdioma(), out text) ? text : texts["en"];
    }
}
