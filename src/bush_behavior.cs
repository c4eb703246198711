/*
 * Reacts to hits on a bush. A bullet spawns a shot effect aimed between the bush and the bullet,
 * and plays the bush sound when sound is on. Fire swaps the bush for a splash that matches the
 * level, then destroys it.
 */
using UnityEngine;

public class bush_behavior : MonoBehaviour {

	public bush_behavior () {}

	private void Start () 
	{
		if (game_init.currentLevel == 3) {
			// Level 3 resets the bush to an unrotated pose.
			transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}
	
	private void OnTriggerEnter (Collider other) 
	{
		bullet b = other.gameObject.GetComponent<bullet> ();
		if (b != null) {
			Instantiate(PrefabManager.Instance.bush_shot, transform.position, Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(gameObject, other.gameObject) - 90));
			if (interface_controller.Instance.soundOn)
			{
				try{
				GetComponent<AudioSource>().Play();
				}
				catch{}
			}
		}
		if (other.GetComponent("fire")) {	
			death_sequence();
		}	
	}
	
	private void death_sequence () 
	{
		GameObject splashGO = PrefabManager.Instance.bush_splashed;
		if (game_init.currentLevel == 2) {
			splashGO = PrefabManager.Instance.winter_bush_splashed;
		}
		if (game_init.currentLevel == 3) {
			splashGO = PrefabManager.Instance.sand_bush_splashed;
		}
		// The splash appears only above y -620; lower bushes are just destroyed.
		if (transform.position.y > -620)
			Instantiate(splashGO, new Vector3(transform.position.x, transform.position.y, -0.1f), splashGO.transform.rotation);
		DestroyObject(gameObject);
	}
    

}
