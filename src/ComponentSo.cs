/// <summary>
/// The saved sound switch, the one that TextToSpeechZenberio.saveSound writes.
/// </summary>
public class ComponentSo {

    public static bool isSound() {
        return TextToSpeechZenberio.instance.isSound();
    }
}
