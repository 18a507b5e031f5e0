/*
 * Fades a GUITexture by 0.01 alpha each frame and destroys it after 5 seconds. If an AudioSource
 * is attached, it plays that source. With a 3 in 50 chance it also adds a second source playing
 * sounds[rand], so sounds needs at least three clips.
 */
using UnityEngine;

public class BloodSpatter : MonoBehaviour {

		public GUITexture bloodtex;
		public float timer;
		public AudioClip[] sounds;
		private int rand;
	
		void Start () {
				bloodtex = (GUITexture)GetComponent(typeof(GUITexture));
				timer = 0;
				if (audio != null) {
						audio.mute = SceneController.isAudioMute;
						rand = Random.Range(0,50);
						if (rand < 3) {
								AudioSource sound = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
								sound.clip = sounds[rand];
								sound.loop = false;
								if (!audio.mute)
										sound.Play();
						}
						audio.Play();
				}
		}
		
		void Update () {
				Color col = bloodtex.color;
				col.a -= 0.01f;
				bloodtex.color = col;
				if (timer >= 5) //textures will be destroyed after 5 seconds
						Destroy(gameObject);
				else
						timer += Time.deltaTime;		
		}
}
