using System.Collections.Generic;

/// <summary>
/// App Store ids of the publisher's apps, by package name. An unknown package gives an empty id.
/// </summary>
public class IphoneId {

    private static readonly Dictionary<string, string> ids = new Dictionary<string, string> {
        { "com.samplestudio.patience", "0000000000" },
    };

    public static string getIphoneId(string package) {
        string id;
        return ids.TryGetValue(package, out id) ? id : string.Empty;
    }
}
