/*
 * Counts the shared static sec down from 20 and shows it after "0:" rounded to whole seconds,
 * clamped so it never displays a negative value.
 */
using UnityEngine;

public class CountdownTimer : MonoBehaviour {

	public GUIText timerText;
	public static float sec;
	
	void Start () {
			timerText = (GUIText)GetComponent(typeof(GUIText));
			timerText.fontSize = Screen.height/18;
			sec = 20;
	}

	// Update is called once per frame
	void Update () {
			if (sec > 0) {
					sec -= Time.deltaTime;
					timerText.text = "0:" + (sec > 0 ? sec : 0).ToString("f0");	
			}	
	}

}
