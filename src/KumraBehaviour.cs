/*
 * Once any collider enters its trigger, the object rises 0.7 units and loses 0.01 alpha each
 * frame. When it passes the top of the screen it destroys itself and decrements the shared
 * kumraCount.
 */
using UnityEngine;

public class KumraBehaviour : MonoBehaviour {
	
	public bool activateKumra;
	public Camera cam;
	public Vector3 target;
	
	// Use this for initialization
	void Start () {
		activateKumra = false;
		target = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
	}
	
	// Update is called once per frame
	void Update () {
		if(activateKumra)
		{
			Vector3 pos = transform.position;
			pos.y += 0.7f;
			transform.position = pos;
			Color col = renderer.material.color;
			col.a -= 0.01f;
			renderer.material.color = col;
			if(transform.position.y > target.y)
			{
				Destroy(gameObject);
				SceneController.kumraCount--;
			}
		}
	}
	
	void OnTriggerEnter(Collider kumra)
	{
		activateKumra = true;
	}
}
