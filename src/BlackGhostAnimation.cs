/*
 * Drives a clickable ghost that shows the ghostTex frames in turn every maxt seconds and is
 * destroyed once its x is left of endpoint. Start finds the camera, score text and SceneController
 * by object name. After 20 clicks OnMouseDown adds 50 points, spawns blood spatters, marks the
 * level completed and sets explode. From then on Update plays deadAnimTex one frame per update and
 * holds its last frame.
 */
using UnityEngine;

public class BlackGhostAnimation : MonoBehaviour {

	    public Texture[] ghostTex;
		public Texture[] deadAnimTex;
		public float mint;
		public float maxt;
		public int curtex;
		public Transform bloodSpatterSmall;
		public Transform bloodSpatterLarge;
		public GUIText scoreText;
		public Vector3 endpoint;
		public Camera cam;
		public float scw;
		public float sch;
		public int hitCount;
		public bool explode;
		public GameObject sceneController;

		void Start () {
				mint = 0;
				maxt = 0.095f;
				curtex = 0;
				hitCount = 0;
				cam = (Camera)GameObject.Find("Camera").GetComponent(typeof(Camera));
				scw = Screen.width;
				sch = Screen.height;
				scoreText = (GUIText)GameObject.Find("Score").GetComponent(typeof(GUIText));
				// endpoint is the world point of the top-left screen corner at depth 8; only its x
				// is used, as the left-edge cutoff.
				endpoint = cam.ScreenToWorldPoint(new Vector3 (0,sch,8));
				sceneController = GameObject.Find("SceneController");
				explode = false;
		}
	
		void Update () {
				if (!explode) {
						if (mint >= maxt) {
								renderer.material.mainTexture = ghostTex[curtex];
								
								if (curtex < ghostTex.Length - 1)
										curtex++;
								else 
										curtex = 0;
								// Each time the frame counter reaches 10, the ghost jumps to a
								// random x between a tenth of the screen width and the right edge.
								if (curtex == 10) {
										Vector3 pos = transform.position;
										pos.x = cam.ScreenToWorldPoint(new Vector3 (Random.Range(scw/10,scw),0,0)).x;
										transform.position = pos;
								}
								
								mint = 0;
						} else 
								mint += Time.deltaTime;
					 	if (transform.position.x < endpoint.x) //if ghost passes the end point, it disappears
				 				Destroy(gameObject);	
				 } else {
				 		// Waits 0.2 seconds after the kill before the death frames start, counting
				 		// from the 0 that OnMouseDown put in mint.
				 		if (mint < 0.2f) 
				 				mint += Time.deltaTime;
				 		else {
								renderer.material.mainTexture = deadAnimTex[curtex];
						
								if (curtex < deadAnimTex.Length - 1)
										curtex++;
				 		}
				 }			
		}
	
		void OnMouseDown () {
				hitCount ++; //count hit times, need a total of 20 hit to kill/explode
				if (hitCount >= 20 && !explode) { //adding 50 score, display score, play audio, and start all animation
						SceneController.score += 50;
						scoreText.text = SceneController.score.ToString();
						audio.mute = SceneController.isAudioMute;
						audio.Play();
						Instantiate(bloodSpatterSmall, cam.WorldToViewportPoint(transform.position), bloodSpatterSmall.rotation); //blood and gore textures
						Instantiate(bloodSpatterLarge, cam.ScreenToViewportPoint(new Vector3(scw/1.5f,sch/2,0)), bloodSpatterLarge.rotation);
						mint = 0;
						explode = true;
						curtex = 0;
						((SceneController)sceneController.GetComponent(typeof(SceneController))).levelCompleted = true;
				}
		}
}
