/*
 * Holds back a boss until the shared zombie count reaches the level's threshold: 50 on level 2, 90
 * on level 4 and 120 on level 6, which pick boss 0, 1 or 2. At that point it disables the zombie
 * spawner and shows the incoming banner, then spawns the boss once mint has counted one second.
 * Setting level to 0 afterwards skips every branch, so each BossSpawn spawns at most one boss.
 */
using UnityEngine;

public class BossSpawn : MonoBehaviour {
		public Transform[] boss;
		public Transform incomingBoss;
		public Camera cam;
		public float curTime;
		public float maxTime;
		public float scw;
		public float sch;
		public int minTimeRange;
		public int maxTimeRange;
		public int curInd;
		public int level;
		public Vector3 spawnPoint;
		public GameObject sceneController;
		public GameObject zombieSpawn;
		public float mint;
	
		void Start () {
				curTime = 0;
				scw = Screen.width;
				sch = Screen.height;
				cam = (Camera)GameObject.Find("Camera").GetComponent(typeof(Camera));
				// level is read once here, so a later change on SceneController is not seen.
				level = ((SceneController)sceneController.GetComponent(typeof(SceneController))).level;		
				mint = 0;	
		}
	
		void Update () {			
				if (level == 2) {
						if (SceneController.zombieCount >= 50) { 
								zombieSpawn.SetActive (false);
								curInd = 0;
								IncomingBoss();
								if (mint >= 1) {
										Spawn();
										level = 0;
								} else 
										mint += Time.deltaTime;
						}
				}
				if (level == 4) {
						if (SceneController.zombieCount >= 90) {					
								zombieSpawn.SetActive (false);
								curInd = 1;
								IncomingBoss();
								if (mint >= 1) {
										Spawn();
										level = 0;
								} else 
										mint += Time.deltaTime;
						}
				}
				if (level == 6) {
						if (SceneController.zombieCount >= 120) {
								zombieSpawn.SetActive (false);
								curInd = 2;
								IncomingBoss();
								if (mint >= 1) {
										Spawn();
										level = 0;
								} else 
										mint += Time.deltaTime;
						}
				}
		}
	
		void Spawn(){
				// An x of the full screen width puts the boss at the right edge; y falls between a
				// fifth and 1/4.5 of the height, at depth 8.
				spawnPoint = cam.ScreenToWorldPoint(new Vector3(scw,Random.Range(sch/5,sch/4.5f),8));
				Instantiate(boss[curInd], spawnPoint, boss[curInd].rotation);
		}
		
		void IncomingBoss(){
				// The banner is created once, on the first frame of the one-second wait.
				if (mint == 0)
						Instantiate(incomingBoss, cam.ScreenToViewportPoint(new Vector3(scw/2,sch/2,0)), incomingBoss.rotation);
		}

}
