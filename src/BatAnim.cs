/*
 * Shows the bats frames in turn on a GUITexture, one frame each time curtime reaches maxtime, and
 * moves the object 0.01 right on each frame change until x reaches 1, then destroys it.
 */
using UnityEngine;

public class BatAnim : MonoBehaviour {
         
		public float curtime;
		public float maxtime;
		public int curtex;
		public GUITexture batTex;
		public Texture[] bats; 
	
		void Start () {
				batTex = (GUITexture)GetComponent(typeof(GUITexture));
				maxtime = 0.002f;
				curtime = 0;
				curtex = 0;
		}
	
		void Update () {		
				 if (curtime >= maxtime) {
						curtime = 0;
						batTex.texture = bats[curtex];
						
						if (curtex < bats.Length - 1)
								curtex++;
						else 
								curtex = 0;

						// GUITexture positions are in viewport units, so x of 1 is the right
						// screen edge.
						if (transform.position.x < 1) {
								Vector3 pos = transform.position;
								pos.x += 0.01f;
								transform.position = pos;
						} else
								Destroy(gameObject);
				} else
						curtime += Time.deltaTime;					
		}
}
