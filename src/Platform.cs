/*
 * Tells Android from iPhone by comparing Application.platform with each runtime.
 */
using UnityEngine;

public class Platform {

    public static bool isAndroid() {
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool isIPhone() {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
