using System.Globalization;
using UnityEngine;

public class ColorUtil {

    /// <summary>
    /// "FF7676" gives red 1 and green and blue 118/255.
    /// </summary>
    public static Color hexToColor(string hex) {
        int rgb = int.Parse(hex, NumberStyles.HexNumber);
        return new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f);
    }
}
