// Stand-in for the iOS share sheet's plug-in: it prints the text that would be shared.
using System;

public class GeneralSharingiOSBridge {
    public static void ShareSimpleText(string text) {
        Console.WriteLine("iOS share sheet: " + text);
    }
}
