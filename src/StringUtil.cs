/*
 * Static helpers for UI code: capitalising a string, trimming trailing dots, reading a button's
 * label, counting a character, and shuffling lists in place with one shared random source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StringUtil
{
	private static System.Random rnd = new System.Random();

	public static string firstCapital(string s){
		if (string.IsNullOrEmpty(s))
		{
			return string.Empty;
		}
		return char.ToUpper(s[0]) + s.Substring(1);
	}

	public static string deleteFinalDOT (string s){
		if (string.IsNullOrEmpty(s))
		{
			return string.Empty;
		}
		s = s.Trim ();

		// A trailing "..." stays as an ellipsis, while "ab.." and "ab." both become "ab".
		if (s.EndsWith ("...")) {
			return s;
		}
		if (s.EndsWith ("..")) {
			return s.Substring (0, s.Length - 2);
		}
		if (s.EndsWith (".")) {
			return s.Substring (0, s.Length - 1);
		}
		return s;
	}

	public static void shuffleList(List<string> answers){
		for (int i=0; i < answers.Count; i++) {
			string temp = answers [i];
			// The swap index is drawn only from i to the end of the list, which keeps every order
			// equally likely.
			int randomIndex = rnd.Next (i, answers.Count);
			answers [i] = answers [randomIndex];
			answers [randomIndex] = temp;
		}
	}

	public static char GetLetterRandom(){
		int num = rnd.Next(0, 26); // Zero to 25
		return (char)('a' + num);
	}

	public static void Shuffle<T>(IList<T> list) 
	{
		int n = list.Count;
		while (n > 1)
		{
			int k = rnd.Next(0, n);
			n--;
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	public static string getButtonText(Button b){
		Text t = b.GetComponentInChildren<Text> ();
		if (t == null) {
			Debug.LogError("text == null");
			return string.Empty;
		}
		return t.text;
	}

	public static int Count(String txt, String txtToCount)
	{
		int count = 0;
		for (int i = 0; i < txt.Length; i++)
		{
			// Each character is compared as a one-character string, so a txtToCount longer than
			// one character never matches and the result is 0.
			if (txt[i].ToString().Equals(txtToCount))
			{
				count++;
			}
		}
		Logs.info(count.ToString());
		return count;
	}
}
