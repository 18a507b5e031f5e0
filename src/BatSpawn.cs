/*
 * Spawns a copy of bat at random intervals and picks a new interval after each spawn. Random.Range
 * with int arguments excludes the max, so each interval is 2, 3 or 4 seconds.
 */
using UnityEngine;

public class BatSpawn : MonoBehaviour {
		
		public Transform bat;
		public Camera cam;
		public float curTime;
		public float maxTime;
		public int minTimeRange;
		public int maxTimeRange;
	
		void Start () {
				minTimeRange = 2;
				maxTimeRange = 5;
				maxTime = Random.Range(minTimeRange, maxTimeRange);
				curTime = 0;
		}
	
		void Update () {
				if (curTime >= maxTime) {
						curTime = 0;
						maxTime = Random.Range(minTimeRange, maxTimeRange);
						Spawn();
				} else 
						curTime += Time.deltaTime;				
		}
		
		void Spawn(){
				Instantiate(bat, new Vector3(0, Random.Range(0.6f, 0.8f), 1f), bat.rotation);
		}
}
