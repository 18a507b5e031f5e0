using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Closing scene: shows a full-screen RevMob advert and quits whenever the advert fails, is clicked
/// or closed, or after 10 seconds without display.
/// </summary>
public class MyRevMob : MonoBehaviour {
		public Camera cam;
		Dictionary<string, string> APP_IDS = new Dictionary<string, string>();	
		bool showAd = false;
		RevMob revmob;
		bool quitOnce = false;
		private float adTimer;
		private bool adTimerRunning;
	
		void OnGUI () {
		}
	
		void Awake () {
				APP_IDS["Android"] = "YOUR_REVMOB_ANDROID_APP_ID";
				APP_IDS["IOS"] = "YOUR_REVMOB_IOS_APP_ID";
				adTimer = 10;
				adTimerRunning = false;

		}

		void Start() {
				// The game object name is passed so RevMob can send callbacks to the methods
				// below.
				revmob = RevMob.Start(APP_IDS, gameObject.name); //revmob ad	
				revmob.ShowFullscreen();
				adTimerRunning = true;
		}	
		
		void Update () {
				// The countdown runs only while adTimerRunning is set; AdDisplayed stops it so the
				// shown advert is not cut off.
				if (adTimerRunning && adTimer > 0)
						adTimer -= Time.deltaTime;
				if (adTimer <= 0){
						adTimerRunning = false;
						Application.Quit();
				}
						
				if (Input.GetKeyUp(KeyCode.Escape)) //closing with escape button
						Application.Quit();
		}
		
		public void AdDidFail (object adUnitType) { //revmob ad not successful, then close game
				adTimerRunning = false;
				Debug.Log("Ad did not received");
				Application.Quit();
		}
	
		public void AdDisplayed (object adUnitType) { //revmob ad displayed
				adTimerRunning = false;
				Debug.Log("Ad displayed");
		}
	
		public void UserClickedInTheAd (object adUnitType) { //revmob ad successfully shown and clicked, then close game
				Debug.Log("Ad clicked");
				Application.Quit();
		}
		
		public void UserClosedTheAd (object adUnitType) { //revmob ad successfully shown but close, then close game
				Debug.Log("Ad closed");
				Application.Quit();
		}
	
}
