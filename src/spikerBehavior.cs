/*
 * Destroys the spiker object when no game is running; otherwise it centres its parent on x 0.
 * Every 2 s after an initial 1.5 s delay, it switches the animator's side to wherever the tank has
 * crossed.
 */
using UnityEngine;

public class spikerBehavior : MonoBehaviour {
	
	void Start () {
		if (!game_init.gameIsStarted) {
			Destroy(this.gameObject);
			return;
		}
		this.transform.parent.position = new Vector3(0.0f, this.transform.position.y, -0.11f);
		this.Invoke("catch_tank", 1.5f);
	}
	
	void catch_tank () {
		Animator animator = GetComponent<Animator>();
		// Flags change only when the tank and spiker are on opposite sides.
		if (tank.Instance.transform.position.x < 0.0f && this.transform.position.x > 0.0f) {
			animator.SetBool("initial",false);
			animator.SetBool("leftSide",true);
		}
		if (tank.Instance.transform.position.x > 0.0f && this.transform.position.x < 0.0f) {
			animator.SetBool("initial",false);
			animator.SetBool("leftSide",false);
		}
		Invoke("catch_tank", 2.0f);
	}
}
