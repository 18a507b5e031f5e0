/*
 * Moves a gun sprite horizontally to the click or touch and swaps its texture between normal and
 * muzzle, ignoring input inside noClick. In the editor it uses the mouse and plays the shot sound
 * on release. On devices it uses the first touch and plays the sound when that touch begins.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	
		public Texture normal, muzzle;
		public Vector3 gunPos;
		public Camera cam;
		public float timer;
		/// <summary>
		/// noClick spans x 0.8 to 1.0 and y 0.85 to 1.0 of the screen in pixels, sized when the
		/// object is created. Mouse and touch positions count y from the bottom, so this is the
		/// top-right corner.
		/// </summary>
		private Rect noClick = new Rect(Screen.width*0.8f, Screen.height*0.85f, Screen.width*0.2f, Screen.height*0.15f);

		void Start () {
				timer = 0;
				audio.mute = SceneController.isAudioMute;	
				renderer.material.mainTexture = normal;
		}
	
		void Update () {
				if (Application.isEditor) {
						if (!noClick.Contains(Input.mousePosition)) {
								if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) {
										gunPos = cam.ScreenToWorldPoint(Input.mousePosition);
										Vector3 pos = transform.position;
										// Adding half the renderer's width puts the gun's left
										// edge at the cursor x.
										pos.x = gunPos.x + renderer.bounds.size.x/2;
										transform.position = pos;
										renderer.material.mainTexture = muzzle;
										// While the button is held, muzzle shows until timer
										// reaches 0.14 seconds, then normal; timer resets only on
										// a fresh press.
										if (timer >= 0.14f) {
												if (Input.GetMouseButtonDown(0))
														timer = 0;
												renderer.material.mainTexture = normal;
										} else {
												timer += Time.deltaTime;
										}				
								} else if (Input.GetMouseButtonUp(0)){
										renderer.material.mainTexture = normal;
										audio.mute = SceneController.isAudioMute;	
										audio.Play();
								}
						}
				} else {
						if (Input.touchCount > 0){
								var touch = Input.GetTouch(0);
								if (!noClick.Contains(touch.position)) {
										if (touch.phase == TouchPhase.Began){
												gunPos = cam.ScreenToWorldPoint(touch.position);
												Vector3 pos = transform.position;
												pos.x = gunPos.x + renderer.bounds.size.x/2;
												transform.position = pos;
												renderer.material.mainTexture = muzzle;
												audio.mute = SceneController.isAudioMute;
												audio.Play();									
										} else if (touch.phase == TouchPhase.Ended){
												renderer.material.mainTexture = normal;
										} else if (touch.phase == TouchPhase.Stationary){
												if (timer >= 0.14f) {
														timer = 0;
														renderer.material.mainTexture = normal;
												} else 
														timer += Time.deltaTime;					
										}
								} else
										renderer.material.mainTexture = normal;
						} else {
								renderer.material.mainTexture = normal;
						}
				}	
		}
}
