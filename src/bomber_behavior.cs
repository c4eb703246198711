/*
 * Runs a bomber or gunner unit. The unit is destroyed at once if no game is running. Otherwise its
 * parent is moved to the origin, and 3.2 s later its tire markings slow and it lays a mine or
 * activates its first child's machine gun.
 */
using UnityEngine;

public class bomber_behavior : MonoBehaviour {

	public bool isBomber = true;
	// Use this for initialization
	void Start () {
		if(!game_init.gameIsStarted){
			Destroy (gameObject);
			return;
		}
		transform.parent.position = new Vector3(0f, 0f, -0.11f);
		Invoke("onPosition", 3.2f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void death_sequence () {
		Invoke ("objectExplosion", 0.2f);
	}
	
	/// <summary>
	/// Marking the parent's tireMarksMoving as moved before main_parameters runs its explosion.
	/// </summary>
	void objectExplosion () {
		tireMarksMoving parTM = transform.parent.gameObject.GetComponent<tireMarksMoving> ();
		parTM.isMoved = true;
		main_parameters mainParameters = gameObject.GetComponent<main_parameters> ();
		mainParameters.objectExplosion ();
	}
	
	void onPosition(){
		Component[] tms = gameObject.GetComponentsInChildren(typeof(tire_markings));
		foreach(tire_markings tm in tms){
			tm.tire_speed = 0.1f;
		}
		if (isBomber) {
			layMines ly = gameObject.GetComponent<layMines> ();
			ly.layMine ();
		}
		if (!isBomber) {
			GameObject machine_gun = gameObject.transform.GetChild(0).gameObject;
			enemyMachineGun emg = machine_gun.GetComponent<enemyMachineGun>();
			emg.activated = true;
		}
	}
}
