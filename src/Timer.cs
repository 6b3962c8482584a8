using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public Text textTime;
	public Image timeBar;

	//cuenta atras en segundos
	public int timeSeconds = 200;

	// amaga o No los minutos i solo muestra segundos
	bool isSeconds=true;
	internal float minutes;
	internal float seconds;
	internal float miliseconds;
	internal bool isTimeFinish;
	internal bool isPauseTime=false;
	string redColor = "FF7676";
	bool changecolor=true;
	bool isUpgradeBar=false;
	/// <summary>
	/// The timer starts paused; startTime resets it and lifts the pause after 0.1 s.
	/// </summary>
	void Awake () {
		isTimeFinish = false;
		pause ();
	}
	void Update()
	{
		if (!isPauseTime) {
			// miliseconds holds hundredths and falls by 100 per second; each time it reaches 0,
			// one second is taken off.
			if (miliseconds <= 0) {
				// In seconds-only mode minutes are never touched.
				if (!isSeconds && seconds <= 0) {
					minutes -= 1;
					seconds = 59;
				} else if (seconds >= 0) {
					seconds -= 1;
				}
				miliseconds = 100;
			}
			miliseconds -= Time.deltaTime * 100;
			setTimetoText ();
		}

		// The countdown ends once seconds drops below zero, and the end is handled only once.
		if(seconds < 0 && !isTimeFinish){
			isTimeFinish = true;
			pause ();
			if (textTime != null) {
				textTime.text = isSeconds?"00":"00:00:00";
			}
		}
	}

	// Ajusta el temporizador a timeSeconds;
	public void resetTime(){
		isTimeFinish = false;
		if (!isSeconds) {
			// Integer division splits the total, e.g. 200 gives 3 minutes and 20 seconds.
			minutes=timeSeconds / 60;
			seconds = timeSeconds % 60;
		} else {
			seconds = timeSeconds;
		}
		miliseconds = 0;
		setTimetoText ();
	}
	void setTimetoText(){
		if (textTime != null) {
			if (isSeconds) {
				textTime.text = string.Format ("{0:00}", seconds); 
			} else {
				textTime.text = string.Format ("{0:00}:{1:00}:{2:00}", minutes, seconds, Mathf.Abs ((int)miliseconds));
			}
		}
		if (timeBar != null) {
			if (isUpgradeBar) {
				// With timeSeconds 200, seconds 50 and miliseconds 50, 50.5 s remain: the upgrade
				// bar fills 149.5/200 = 0.7475 and the normal bar fills 50.5/200 = 0.2525.
				timeBar.fillAmount = (timeSeconds - (seconds + Mathf.Abs ((int)miliseconds) / 100f)) / timeSeconds;
				changeColor (timeBar.fillAmount > 0.9f);
			} else {
				timeBar.fillAmount = (seconds + Mathf.Abs ((int)miliseconds) / 100f) / timeSeconds;
				changeColor (timeBar.fillAmount < 0.1f);
			}
		}
	}

	void changeColor(bool isTimeBarLimit){
		//cambiar color de la barra cuando el tiempo es minimo
		if (changecolor && isTimeBarLimit) {
			changecolor = false;
			timeBar.color = ColorUtil.hexToColor (redColor);
		}
	}
	// Segundos para finalizar la cuenta atras
	public int getSecondsToFinish(){
		// Gives timeSeconds minus the time remaining, e.g. 200 with 150 s left gives 50.
		return (int)(timeSeconds - (minutes * 60 + seconds));
	}
	// Segundos en milesimas para finalizar la cuenta atras
	public int getMilisToFinish(){
		return  getSecondsToFinish()*1000 + Mathf.Abs ((int)miliseconds);
	}

	//simple means(canvas, just seconds), if false, uses more only for minutes timers
	public void upTime(int secondsUp){
		seconds += secondsUp;
		if (!isSeconds && seconds > 60) {
			minutes += seconds / 60;
			seconds = seconds % 60;
		}
	}

	//reset and start clock
	public void startTime(){
		resetTime ();
		StartCoroutine (quitPause ());
	}

	//puase timer
	public void pause(){
		isPauseTime = true;
	}
		
	// resume the timer after a short delay
	public IEnumerator quitPause(){
		yield return new WaitForSeconds (.1f);
		isPauseTime = false;
	}

	//Change progressbar color
	public void setBarColor(Color c){
		timeBar.color = c;
	}
	//Change progressbar background color
	public void setBackgroundColor(Color c){
		timeBar.GetComponentsInChildren<Image>()[1].color = c;
	}
}
