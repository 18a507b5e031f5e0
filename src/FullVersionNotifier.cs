/*
 * On any left-button release, starts loading scene 0 in the background and swaps in the loading
 * texture once a load has begun.
 */
using UnityEngine;

public class FullVersionNotifier : MonoBehaviour {
	
		public AsyncOperation async = null;
		public GUITexture loading;
		public Texture loadTex;
	
		void Start () {
			
		}	
		
		void Update () {
				if (Input.GetMouseButtonUp(0))
						async = Application.LoadLevelAsync(0);
				if (async != null)
						loading.texture = loadTex;
		}

}
