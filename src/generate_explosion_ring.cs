/*
 * Plays the object's own sound when sound is on, ignoring any failure, then spawns an explosion
 * ring at its x and y, at depth -0.11, parented to follow it.
 */
using UnityEngine;

public class generate_explosion_ring : MonoBehaviour {
	// Use this for initialization
	void Start () {
        if (interface_controller.Instance.soundOn) {
            try {
                GetComponent<AudioSource>().Play();
            } catch {
            }
        }

		GameObject explosion = Instantiate(
			PrefabManager.Instance.explosion_ring, 
			new Vector3(
				transform.position.x, 
				transform.position.y, 
				-0.11f
				), 
			Quaternion.Euler(0, 0, 0)) as GameObject;
        explosion.transform.parent=transform;
	}
}
