using UnityEngine;

public class TextToSpeechZenberio : Singleton<TextToSpeechZenberio>{

	// Is the Text To Speech module loaded?
	bool isLoad;

	#region save
	/// <summary>
	/// PlayerPrefs key for the sound flag, stored as 1 or 0; with no saved value sound counts as
	/// off.
	/// </summary>
	const string SO = "sonido";
	#endregion
	public static TextToSpeechZenberio instance {
		get {
			return (TextToSpeechZenberio)mInstance;
		}
		set {
			mInstance = value;
		}
	}
	void Start () {
		inicializeSpeaker ();
	}

	void OnDisable(){
		stop ();
	}
		
	// Empieza el motor de voz: Es lo primero que se debería ejecutar
	public void inicializeSpeaker(){
		// The engine starts only while sound is on.
		if (isSound ()) {
			EasyTTSUtil.Initialize (getIdioma(), "com.google.android.tts");
			isLoad = true;
		}
	}

	public void saveSound(bool isSound){
		PlayerPrefs.SetInt (SO, isSound ? 1 : 0);
	}
	public bool isSound(){
		return PlayerPrefs.GetInt (SO, 0)==1;
	}
	string getIdioma(){
		// Maps the game's language code to a voice locale; "ca" uses the Spanish voice and any
		// other code falls back to en-GB.
		switch (Idioma.getIdioma ()) {
		case "es":
		case "ca":
			return "es-ES";
		case "fr":
			return "fr-FR";
		case "it":
			return "it-IT";
		case "pt":
			return "pt-PT";
		case "de":
			return "de-DE";
		case "hu":
			return "hu-HU";
		}
		return "en-GB";
	}
	
	void OnApplicationQuit()
	{
		// Close the Text To Speech module.
		EasyTTSUtil.Stop ();
	}

	// Pronuncia una string cuando no anda el sonido habilitado
	public void speak(string txt){
		if (!isLoad) {
			inicializeSpeaker ();
		}
		// Stopping first cuts off any speech in progress, so the new text is not queued behind it.
		stop ();
		EasyTTSUtil.SpeechAdd (txt);
	}

	// Pronuncia una string cuando  el sonido habilitado
	public void read(string txt){
		if (isSound ()) {
			speak (txt);
		}else {
			stop ();
		}
	}
	public void readTraduccion(string txt){
		if (isSound ()) {
			speak (Idioma.getText(txt));
		}else {
			stop ();
		}
	}

	public void Destroy(){
		stop ();
		// Destroy(this) removes only this component, not its GameObject.
		Destroy (this);
	}

	// Para el audio
	public void stop(){
		EasyTTSUtil.StopSpeech ();
	}

	// Abre los ajustes de audio del movil
	public void openSettings(){
		EasyTTSUtil.OpenTTSSetting ();
	}

	// Muestra cual es el nombre del motor de audio
	public string getEngineName(){
		return EasyTTSUtil.GetDefaultEngineName ();
	}
}
