/*
 * Runs the main menu in immediate-mode GUI: a first screen with play and sound buttons, then a
 * horizontally scrolling level picker whose cards and star ratings come from PlayerPrefs. play and
 * levelSelect switch together between these two screens. Escape goes back from the picker, or from
 * the first screen loads the last scene in the build. Picking an unlocked level starts an async
 * load, after which Update shows the matching loading image and stops the menu music. The static
 * showVdo limits the intro movie to the first Awake of the app.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
		public bool play;
		public bool levelSelect;
		public GUISkin menuSkin;
		public GUISkin levelSelectionSkin;
		public float buttonWidth, buttonHeight, sch, scw;
		public int level;
		public static bool showVdo = true;
		public string soundLabel;
		public GUITexture loading;
		public Texture[] loadTex;
		public AsyncOperation async = null;
		public Texture[] soundTex;
		public Texture[] levels;
		public Texture[] stars;
		public Texture buttonbg;
		public Vector2 scrollPosition;
		/// <summary>
		/// buttonClick gates GUI.enabled in the picker, so a swipe that scrolls the row does not
		/// also press a card.
		/// </summary>
		private bool buttonClick;
	
		void Awake() {
				if (showVdo) { //only show the intro once when entering game
						// CancelOnInput lets a tap skip the movie.
						Handheld.PlayFullScreenMovie ("intro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);	
						showVdo = false;
				}
		}
	
		/// <summary>
		/// As a coroutine, Start sets sizes and flags at once and starts the music one second
		/// later.
		/// </summary>
		IEnumerator Start () {
				scw = Screen.width;
				sch = Screen.height;
				buttonWidth = scw/4.8f;
				buttonHeight = sch/12;
				play = false;
				levelSelect = false;
				audio.mute = SceneController.isAudioMute;
				level = 0;
				yield return new WaitForSeconds (1);
				audio.Play();
		}
	
		void Update () {
				audio.mute = SceneController.isAudioMute;
				if (async != null) { //enter the game scene
						// level here is the loading image index, not the scene number; for
						// example, scene 4 uses loadTex[2].
						loading.texture = loadTex[level];
						audio.Stop();
				}	
				if (Input.GetKeyUp(KeyCode.Escape)){ //closing game with escape key
						// In the picker both flags are true, so Escape returns to the first
						// screen; with play set and levelSelect cleared, while a level loads,
						// Escape does nothing.
						if (play && levelSelect) {
								levelSelect = false;
								play = false;
						} else if (!play && !levelSelect)
								async = Application.LoadLevelAsync(Application.levelCount-1);
				}
		}
	
		void OnGUI () {
				Touch touch = new Touch();
				if (!showVdo){
						soundLabel = "On";
						GUI.skin = menuSkin;
						GUI.skin.button.fontSize = (int)(sch/20);
						if (!play) {
								GUI.Box(new Rect(0,0,scw,sch),"");
								GUI.skin.customStyles[0].fixedWidth = buttonWidth;
								GUI.skin.customStyles[0].fixedHeight = buttonHeight;
								GUI.skin.customStyles[1].fixedWidth = buttonWidth - 100;
								GUI.skin.customStyles[1].fixedHeight = buttonHeight;
								GUI.skin.customStyles[2].fixedWidth = buttonWidth;
								GUI.skin.customStyles[2].fixedHeight = buttonHeight;
								// The sound button's background pair follows the mute flag:
								// soundTex 0 and 1 when sound is on, 2 and 3 when muted.
								if (!SceneController.isAudioMute) {
										GUI.skin.customStyles[2].normal.background = (Texture2D)soundTex[0];
										GUI.skin.customStyles[2].hover.background = (Texture2D)soundTex[1];
								} else {
										GUI.skin.customStyles[2].normal.background = (Texture2D)soundTex[2];
										GUI.skin.customStyles[2].hover.background = (Texture2D)soundTex[3];
								}
								if (GUI.Button(new Rect((scw-buttonWidth)/2, sch/1.7f,buttonWidth,buttonHeight),"",GUI.skin.customStyles[0])){ //set play button for visual purpose
										play = true;
										levelSelect = true;
								} else if (GUI.Button(new Rect((scw-buttonWidth)/2, sch/1.47f,buttonWidth,buttonHeight),"",GUI.skin.customStyles[2]))
										SceneController.isAudioMute = !SceneController.isAudioMute;
						} else if (play && levelSelect) {
								GUI.skin = levelSelectionSkin;
								GUI.Box(new Rect(0,0,scw,sch),"");
								GUI.skin.button.fixedWidth = scw/4;
								GUI.skin.label.fixedWidth = scw/4;
								GUI.skin.customStyles[0].fixedWidth = scw/4;
								GUI.skin.customStyles[0].fixedHeight = sch/1.6f;
								GUI.skin.customStyles[0].normal.background = (Texture2D)levels[1];
								GUI.skin.customStyles[1].fixedWidth = scw/4;
								GUI.skin.customStyles[1].fixedHeight = sch/1.6f;
								// Each later card's texture index is 2n plus that level's unlock
								// flag. For example, level 3 shows levels[4] when locked and
								// levels[5] when unlocked, so the flags must stay 0 or 1 to index
								// correctly. Level 1 always uses levels[1].
								GUI.skin.customStyles[1].normal.background = (Texture2D)levels[2+PlayerPrefs.GetInt("unlocklevel2")];
								GUI.skin.customStyles[2].fixedWidth = scw/4;
								GUI.skin.customStyles[2].fixedHeight = sch/1.6f;
								GUI.skin.customStyles[2].normal.background = (Texture2D)levels[4+PlayerPrefs.GetInt("unlocklevel3")];
								GUI.skin.customStyles[3].fixedWidth = scw/4;
								GUI.skin.customStyles[3].fixedHeight = sch/1.6f;
								GUI.skin.customStyles[3].normal.background = (Texture2D)levels[6+PlayerPrefs.GetInt("unlocklevel4")];
								GUI.skin.customStyles[4].fixedWidth = scw/4;
								GUI.skin.customStyles[4].fixedHeight = sch/1.6f;
								GUI.skin.customStyles[4].normal.background = (Texture2D)levels[8+PlayerPrefs.GetInt("unlocklevel5")];
								GUI.skin.customStyles[5].fixedWidth = scw/4;
								GUI.skin.customStyles[5].fixedHeight = sch/1.6f;
								GUI.skin.customStyles[5].normal.background = (Texture2D)levels[10+PlayerPrefs.GetInt("unlocklevel6")];
								// The picker area starts a tenth of the screen in and spans 80% of
								// its width; the scroll view inside holds the row of cards.
								GUILayout.BeginArea(new Rect(scw/10, sch/5.5f, scw*0.8f, sch/1.5f));
								scrollPosition = GUILayout.BeginScrollView(scrollPosition);
								// A moving first touch scrolls the row by its horizontal delta and
								// disables the cards; with no touch they are enabled again.
								if (Input.touchCount > 0) {
										touch = Input.touches[0];
										if (touch.phase == TouchPhase.Moved) {
												buttonClick = false;
												scrollPosition.x -= touch.deltaPosition.x;
										}
								} else
										buttonClick = true;							
								// With no touch, touch is a default struct whose deltaTime is 0,
								// so this check re-enables the cards only for a real touch slower
								// than 0.05 seconds between updates.
								if (touch.deltaTime > 0.05f)
										buttonClick = true;
								GUI.enabled = buttonClick;
								GUILayout.BeginHorizontal();
								// Level 1 always loads; the other cards load their scene only when
								// their unlock flag is nonzero. Each pick clears levelSelect,
								// which stops the picker drawing, and sets level to the loading
								// image index.
								if(GUILayout.Button(buttonbg, GUI.skin.customStyles[0], GUILayout.Width(scw/3.5f), GUILayout.Height(sch/1.6f))){
										levelSelect = false;
										level = 0;
										async = Application.LoadLevelAsync(1);
								}else if(GUILayout.Button(buttonbg, GUI.skin.customStyles[1], GUILayout.Width(scw/3.5f), GUILayout.Height(sch/1.6f))){
										if (PlayerPrefs.GetInt("unlocklevel2") != 0) {
												levelSelect = false;
												level = 1;
												async = Application.LoadLevelAsync(2);
										}
								}else if(GUILayout.Button(buttonbg, GUI.skin.customStyles[2], GUILayout.Width(scw/3.5f), GUILayout.Height(sch/1.6f))){
										if (PlayerPrefs.GetInt("unlocklevel3") != 0) {
												levelSelect = false;
												level = 0;
												async = Application.LoadLevelAsync(3);
										}
								}else if(GUILayout.Button(buttonbg, GUI.skin.customStyles[3], GUILayout.Width(scw/3.5f), GUILayout.Height(sch/1.6f))){
										if (PlayerPrefs.GetInt("unlocklevel4") != 0) {
												levelSelect = false;
												level = 2;
												async = Application.LoadLevelAsync(4);
										}
								}else if(GUILayout.Button(buttonbg, GUI.skin.customStyles[4], GUILayout.Width(scw/3.5f), GUILayout.Height(sch/1.6f))){
										if (PlayerPrefs.GetInt("unlocklevel5") != 0) {
												levelSelect = false;
												level = 0;
												async = Application.LoadLevelAsync(5);
										}
								}else if(GUILayout.Button(buttonbg, GUI.skin.customStyles[5], GUILayout.Width(scw/3.5f), GUILayout.Height(sch/1.6f))){
										if (PlayerPrefs.GetInt("unlocklevel6") != 0) {
												levelSelect = false;
												level = 3;
												async = Application.LoadLevelAsync(6);
										}
								}
								// Star labels sit at fixed fractions of the screen width inside
								// the scroll view, so the last two are reached by scrolling. Each
								// saved star count indexes stars directly.
								GUI.Label(new Rect(scw/300, sch/2,scw/4,sch/4), stars[PlayerPrefs.GetInt("level1stars")]);
								GUI.Label(new Rect(scw/3.4f, sch/2,scw/4,sch/4), stars[PlayerPrefs.GetInt("level2stars")]);
								GUI.Label(new Rect(scw/1.74f, sch/2,scw/4,sch/4), stars[PlayerPrefs.GetInt("level3stars")]);
								GUI.Label(new Rect(scw/1.155f, sch/2,scw/4,sch/4), stars[PlayerPrefs.GetInt("level4stars")]);
								GUI.Label(new Rect(scw*1.15f, sch/2,scw/4,sch/4), stars[PlayerPrefs.GetInt("level5stars")]);
								GUI.Label(new Rect(scw*1.435f, sch/2,scw/4,sch/4), stars[PlayerPrefs.GetInt("level6stars")]);
								GUILayout.EndHorizontal();
								GUILayout.EndScrollView();
								GUILayout.EndArea();																				
						}
				}
		}
}
