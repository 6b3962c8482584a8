/*
 * Sends info text to Unity's log through Debug.Log.
 */
using UnityEngine;

public class Logs {

    public static void info(string text) {
        Debug.Log(text);
    }
}
