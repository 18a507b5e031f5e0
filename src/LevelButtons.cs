/*
 * On a left-button release, restarts the current scene if buttons[0] was hit. It toggles the
 * shared mute flag if buttons[1] was hit, showing soundTex[1] when muted and soundTex[0] when not.
 */
using UnityEngine;

public class LevelButtons : MonoBehaviour {

		public GUITexture[] buttons;
		public Texture[] soundTex;
		
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
				if (Input.GetMouseButtonUp(0)) {
						if (buttons[0].HitTest(Input.mousePosition))
								Application.LoadLevel(Application.loadedLevel); //restarting level
						if (buttons[1].HitTest(Input.mousePosition)) { //toggle sound on/off
								SceneController.isAudioMute = !SceneController.isAudioMute;
								if (SceneController.isAudioMute)
										buttons[1].texture = soundTex[1];
								else
										buttons[1].texture = soundTex[0];
						}
				}	
		}
}
