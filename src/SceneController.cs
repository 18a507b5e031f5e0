using UnityEngine;

public class SceneController : MonoBehaviour {

		public static int score;
		public static bool isAudioMute;
		public static int zombieCount;
		public static int kumraCount;
		public int level;
		public bool levelCompleted;

		void Start () {
				// A level, or its restart, begins with no score and no kills.
				score = 0;
				zombieCount = 0;
				levelCompleted = false;
		}

		void Update () {
				// A completed level unlocks the next card on the level select.
				if (levelCompleted)
						PlayerPrefs.SetInt("unlocklevel" + (level + 1), 1);
		}
}
