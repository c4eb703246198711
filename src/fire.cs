/*
 * Plays the fire sound only if at least 0.3 s have passed since the last shared fire-sound time.
 * While parented, it stays unrotated, 10 units below its parent.
 */
using UnityEngine;

public class fire : MonoBehaviour {

	public fire () {}

	void Start () 
	{
		if (interface_controller.Instance.soundOn && Time.time - game_init.fireSoundBurningPlayed > 0.3f)
		{
			game_init.fireSoundBurningPlayed = Time.time;
			try{
			GetComponent<AudioSource>().Play();
			}
			catch{}
		}		
	}
	
	void Update () {
		if (transform.parent != null) {
			transform.rotation = Quaternion.Euler(0,0,0);
			transform.position = new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y - 10, transform.position.z);
		}
	}
	
	

	
}
