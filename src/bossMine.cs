using UnityEngine;

public class bossMine : MonoBehaviour {

	public GameObject explosion_ring_obj;
	public float exp_time = 1.7f;
	// Use this for initialization
	void Start () {
		// Detonates exp_time seconds after spawning: it drops an explosion ring at -0.11 and sends
		// death_sequence to its own components.
		Invoke("timerExplosion", exp_time);
	}
	// Update is called once per frame
	void Update () {
	}
	void timerExplosion(){
		Instantiate(explosion_ring_obj, new Vector3(transform.position.x, transform.position.y, -0.11f), Quaternion.Euler(0, 0, 0));
		gameObject.SendMessage("death_sequence");
	}
}
