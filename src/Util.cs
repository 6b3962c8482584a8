/*
 * Static Unity helpers for a feedback email, store rating and publisher pages, sharing text or a
 * screenshot, screen sleep control, scene lookup, checking whether an app is installed, toasts and
 * delayed callbacks. Platform checks decide which branch runs, and most outbound actions end in
 * goToURL, which passes the URI to Application.OpenURL. The toast and delay helpers need a caller
 * MonoBehaviour to run their coroutines.
 */
using UnityEngine;
using System.Collections;

using System.IO;
using System;
using UnityEngine.UI;

using System.Collections.Generic;
using System.Linq;

public class Util :  MonoBehaviour {

	public Util(){}

	#region email
	public static void SendEmail()
	{
		SendEmail (string.Empty);
	}
	public static void SendEmail(string txtAdd)
	{
		string email = "support@sample-studio.example";
		string subject = MyEscapeURL("Game bugs");
		// The body holds the caller's text, the app identifier and the language code on separate
		// lines, then a blank line and the product name and version between dashes.
		string body = txtAdd+"\r\n" + Application.identifier + "\r\n" + Idioma.getIdioma () + "\r\n\r\n";
		body += "--- " + Application.productName + " " + Application.version + " ---\r\n\r\n";
		string escapedBody = MyEscapeURL(body);
		Util.goToURL("mailto:" + email + "?subject=" + subject + "&body=" + escapedBody);
	}
	static string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	#endregion email
	#region goToRateMyApp

	// Abre la Play Store y muestra información sobre esta app.
	public static void goToRateApp(){
		// Follows the overload chain to goToRateApp(Application.identifier), so the current app's
		// page opens.
		goToRateThisApp();
	}

	// Abre la Play Store y muestra información sobre esta app.
	public static void goToRateThisApp(){
		goToRateApp(Application.identifier);
	}

	// Abre la Play Store y muestra información sobre esta app.
	public static void goToRateApp(String package){
		
		if (Platform.isAndroid()){
			// The installer name picks the store URI scheme; the second check opens the same
			// market URI as the fallback.
			if (Application.installerName.Contains ("amazon")){
				goToURL ("amzn://apps/android?p="+package);
			}else if (Application.installerName.Contains ("samsung")){
				goToURL ("market://details?id="+package);
			}else{
				goToURL ("market://details?id="+package);
			}
		}
		else if (Platform.isIPhone())
		{
			// The App Store needs a numeric id, so IphoneId looks it up from the package name.
			goToURL ("itms-apps://itunes.apple.com/app/id" + IphoneId.getIphoneId (package));
		}
		else
		{
			// Platforms other than Android and iPhone get the publisher search URI.
			goToURL ("market://search?q=pub:Sample+Studio");
		}
	}

	// Abre la Play Store y muestra información sobre nuestra empresa.
	public static void goToMyAPPs()
	{
		if (Platform.isAndroid ()){
			goToURL ("market://search?q=pub:Sample+Studio");
		}else if (Platform.isIPhone ()){
			goToURL ("https://itunes.apple.com/es/developer/sample-studio/id0000000000");
		}else
		{
			goToURL ("market://search?q=pub:Sample+Studio");
		}
	}

	#endregion goToRateMyApp
	#region goToURL
	// Dirige a la URL del navegador.
	public static void goToURL(string url){
		Application.OpenURL (url);
	}
	#endregion
	#region share
	public static void share(){
		// "#appname" in the translated text is replaced with the product name.
		share(Idioma.getText("compartir_punts").Replace("#appname",Application.productName));
	}
	// Comparte la puntuación a través de WhatsApp, Facebook...
	public static void share(string txt){
		// Builds an ACTION_SEND text/plain intent through JNI and starts it from Unity's current
		// activity. Platforms other than Android and iPhone do nothing.
		if (Platform.isAndroid ()) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), txt+" "+getDownloadLink ());
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}else if(Platform.isIPhone()){
			GeneralSharingiOSBridge.ShareSimpleText(txt+" "+getDownloadLink ());
		}
	}
	public static void shareWithScreenShot(string txt){
		if (Platform.isAndroid ()) {

			// Copies the whole screen into an RGB24 texture and encodes it as PNG. The texture is
			// destroyed once the bytes exist.
			Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
			screenTexture.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0);
			screenTexture.Apply();

			byte[] dataToSave = screenTexture.EncodeToPNG();
			Destroy(screenTexture);
			// The file name is the local time to the second, so two shares in the same second
			// write the same file.
			string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
			File.WriteAllBytes(destination, dataToSave);


			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), txt+" "+getDownloadLink ());
			// The subject line is only the download link.
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), getDownloadLink ());				
			intentObject.Call<AndroidJavaObject> ("setType", "image/png");

			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}else if(Platform.isIPhone()){
			// On iPhone only text is shared; the screenshot is not sent.
			GeneralSharingiOSBridge.ShareSimpleText(txt+" "+getDownloadLink ());
		}
	}
	/// <summary>
	/// iPhone gets an App Store link; every other platform, the editor included, gets a Play Store
	/// link.
	/// </summary>
	static string getDownloadLink(){
		if (Platform.isIPhone ()) {
			return ("https://itunes.apple.com/app/id" + IphoneId.getIphoneId (Application.identifier));
		}else {
			return ("https://play.google.com/store/apps/details?id="+Application.identifier);
		}
	}
	#endregion
	#region screen
	public static void screenOn(){
		// Keeps the device awake until screenOff gives control back to the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	public static void screenOff(){
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	#endregion

	//Encontra un component en tota l'escena a partir l'string del seu nom
	public static T findByNameAndObject<T>(string nombreDelGameObject) where T : Component {
		// GameObject.Find sees only active objects. The result is also null when the object exists
		// but has no T, and that case logs no error.
		GameObject temp  = GameObject.Find(nombreDelGameObject);
		if (temp != null) {
			return temp.GetComponent<T>();
		} else{
			Debug.LogError("No se ha encontrado el GameObject con el nombre "+nombreDelGameObject);
			return null;
		}
	}
		
	public static bool isAppInstalled(string package){
		
		// Only Android is queried. getLaunchIntentForPackage returns null for a package that is
		// not installed or has no launcher activity.
		if (Platform.isAndroid()){
			try{
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject ca = unity.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");


				Debug.Log(" ********LaunchOtherApp ");
				AndroidJavaObject  launchIntent = null;
				// An exception here is logged and leaves launchIntent null, so it counts as not
				// installed.
				try{
					launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage",package);
				}catch(Exception e){
					Debug.Log ("exception"+e.Message);
				}

				if (launchIntent==null){
					return false;
				}else{
					return true;
				}
			}catch (Exception ex){
				// An exception from the outer block falls through to the final return false.
				ex.ToString();
			}
		}else if (Platform.isIPhone()){
			return false;
		}

		return false;
	}
	//Fa aparèixer un missatge de text de color negre sobre un fons blanc durant un període de temps.
	public static void showToast(MonoBehaviour mb, string text, float seconds){
		// Only one toast shows at a time. While any object tagged "Toast" exists, a new call is
		// dropped and its text is never shown. A "CanvasToast" prefab with a Toast/TextToast child
		// must be in Resources.
		if (GameObject.FindGameObjectsWithTag ("Toast").Length == 0) {
			GameObject go = Instantiate(Resources.Load("CanvasToast") as GameObject);
			go.transform.Find ("Toast").Find ("TextToast").GetComponent<Text>().text=text;

			// With no live mb, no removal coroutine starts, and the toast stays until something
			// else destroys it.
			if (mb) {
				mb.StartCoroutine (showToast(seconds));//force, to avoid destroy it before clear and it never clear
			}
		}
	}

	// Destrueix el toast en acabar el temps
	static IEnumerator showToast(float seconds) {
		yield return new WaitForSeconds (seconds);

		// Removes every object tagged "Toast" after the wait, not only the one this call created.
		GameObject[] toasts = GameObject.FindGameObjectsWithTag ("Toast");
		foreach (GameObject g in toasts) {
			Destroy (g);
		}
	}

	public static T[] addElementToArray<T>(T[] array, T element){
		// Builds a new array one element longer and leaves the original array unchanged.
		List<T> result = new List<T> (array);
		result.Add (element);
		return result.ToArray ();
	}

	/// <summary>
	/// Delayaction.
	/// </summary>
	/// <param name="mb">Mb.</param>
	/// <param name="dTime">D time.</param>
	/// <param name="callback">Callback.</param>
	public static void delayAction(MonoBehaviour mb, float dTime, System.Action callback) {
		// The coroutine runs on mb, so if mb is disabled or destroyed before dTime passes, the
		// callback never runs.
		mb.StartCoroutine(delayAction(dTime, callback));
	}
	private static IEnumerator delayAction(float dTime, System.Action callback) {
		yield return new WaitForSeconds(dTime);
		callback.Invoke ();
	}
}
