/*
 * Controls a boss fight in stages. An entry phase ends once the boss rises above y -470, which
 * starts mine drops for type 1 or the intro animation for type 2. Types 1 and 3 then drift between
 * random points near the top of the screen. Hands report their loss through checkHands, which
 * opens the boss to damage or, for type 2, kills it. death_sequence runs a timed chain of
 * explosions and ends with removeObject, which grants an achievement and tells game_init to leave
 * boss mode.
 */
using UnityEngine;

public class boss : MonoBehaviour {
	private Vector3 movingTarget;
	private bool movingTargetSet = false;
	public float move_speed = 40f;
	public int bossType = 1; // 1 - big mech, 2 - copter, 3 - tank

	public bool leftHandAlive = true;
	public bool rightHandAlive = true;
	public GameObject leftHand;
	public GameObject rightHand;
	public GameObject machineGun;
	private bool enteringScene = true;
	private bool killed = false;
	public GameObject alert_lamp;
	public GameObject mine_point1;
	public GameObject mine_point2;
	public GameObject boss_mine;
	public GameObject boss_cannon;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(enteringScene){
			// This block runs only once, because enteringScene is cleared here; the two hands
			// trigger their mines 1 s and 3.5 s later, so their drops are staggered.
			if(transform.position.y > -470f){
				enteringScene = false;
				tireMarksMoving parTM = gameObject.GetComponent<tireMarksMoving> ();
				if(parTM != null){
					parTM.isMoved = false;
				}
				if(bossType == 1){
					if(leftHand != null){
						layMines ly = leftHand.GetComponent<layMines>();
						ly.triggerMine(1f);
					}
					if(rightHand != null){
						layMines ly = rightHand.GetComponent<layMines>();
						ly.triggerMine(3.5f);
					}
				}
				if(bossType == 2){
					Animator anim = gameObject.GetComponent<Animator> ();
					anim.enabled = true;
					anim.Play("boss_copter_start");
				}
			}
		}
		if(!enteringScene){
			// Only types 1 and 3 move in code; the type 2 copter moves through its animation.
			if(bossType == 1 || bossType == 3){
				if(!movingTargetSet){
					setMovingTarget();
				}
				transform.position = Vector3.MoveTowards(transform.position, movingTarget, Time.deltaTime * move_speed);
				// The exact equality check works because MoveTowards returns the target itself
				// once it is within one step.
				if(transform.position == movingTarget){
					setMovingTarget();
				}
			}
		}
	}
	void setMovingTarget(){
		movingTargetSet = true;
		// Picks a point between 0.4 and 0.6 of the screen's width and between 0.82 and 0.89 of its
		// height; once killed, it picks a nearby jitter instead: integer Random.Range(-1, 2) gives
		// -1, 0 or 1 on x, plus up to ±0.3 on y, so at speed 400 the wreck shakes in place.
		movingTarget = serviceFunctions.getAbsoluteCoordinates(Random.Range(0.4f, 0.6f), Random.Range(0.82f, 0.89f), -0.15f);
		if(killed){
			movingTarget = new Vector3(transform.position.x + Random.Range(-1, 2), transform.position.y + Random.Range(-0.3f, 0.3f), transform.position.z);
		}
	}
	/// <summary>
	/// Each hand calls this once when it is destroyed; only after both flags are false does type 1
	/// become a cannon target or type 3 enable its cannon's collider.
	/// </summary>
	public void checkHands(bool isLeft){
		if(isLeft){
			leftHandAlive = false;
		}
		if(!isLeft){
			rightHandAlive = false;
		}
		if(!leftHandAlive && !rightHandAlive){
			if(bossType == 1){
				main_parameters mainParameters = gameObject.GetComponent<main_parameters>();
				mainParameters.isCannonTarget = true;
			}

			if(bossType == 3){
				tank_boss_cannon tbc = boss_cannon.GetComponent<tank_boss_cannon>();
				tbc.enableCollider();
			}
		}
		// For the copter, any single hand loss triggers death.
		if(bossType == 2){
			death_sequence();
		}
	}
	/// <summary>
	/// Timeline from this call: a small explosion every 0.3 s starts now, large explosions every
	/// 0.05 s start at 7 s, and the boss is removed at 8 s.
	/// </summary>
	public void death_sequence(){
		move_speed = 400f;
		killed = true;
		setMovingTarget();
		DestroyObject(alert_lamp);
		Instantiate(PrefabManager.Instance.cannon_explosion, new Vector3(transform.position.x, transform.position.y, -0.28f), PrefabManager.Instance.cannon_explosion.transform.rotation);
		Instantiate(PrefabManager.Instance.cannon_explosion_decal, new Vector3(transform.position.x, transform.position.y, -0.1f), transform.rotation);
		Invoke("total_destruction", 7f);
		Invoke("removeObject", 8f);
		mini_explosions ();
	}
	void mini_explosions(){
		Instantiate(PrefabManager.Instance.small_explosion, new Vector3(transform.position.x + Random.Range(-200, 200), transform.position.y + Random.Range(-90, 20), -0.28f), PrefabManager.Instance.small_explosion.transform.rotation);
		Invoke("mini_explosions", 0.3f);
	}
	void total_destruction(){
		Vector3 coord = new Vector3(transform.position.x + Random.Range(-200, 200), transform.position.y + Random.Range(-150, 10), -0.28f);
		Instantiate(PrefabManager.Instance.cannon_explosion, coord, PrefabManager.Instance.cannon_explosion.transform.rotation);
		Instantiate(PrefabManager.Instance.cannon_explosion_decal, new Vector3(coord.x, coord.y, -0.1f), transform.rotation);
		Invoke("total_destruction", 0.05f);
	}
	void removeObject(){
		// Example: tankType 2 and bossType 3 give the id ach_boss_2_3.
		interface_controller.Instance.achievement("ach_boss_" + tank.Instance.tankType + "_" + bossType);
		// Only mini_explosions is cancelled by name; the repeating total_destruction stops because
		// Unity drops pending Invokes once the object is destroyed.
		CancelInvoke("mini_explosions");
		DestroyObject (gameObject);
		game_init.bossMode = false;
		GameObject root = GameObject.Find ("root");
		game_init gi = root.GetComponent<game_init>();
		gi.exitBossMode ();
	}
	public void disableMachineGun(){
		enemyMachineGun emg = machineGun.GetComponent<enemyMachineGun> ();
		emg.isEnabled = false;
	}
	public void enableMachineGun(){
		enemyMachineGun emg = machineGun.GetComponent<enemyMachineGun> ();
		emg.isEnabled = true;
	}
	/// <summary>
	/// Mines drop at the mine point's x and y but at a fixed depth of -0.1.
	/// </summary>
	public void layBossMine1(){
		Instantiate (boss_mine, new Vector3(mine_point1.transform.position.x, mine_point1.transform.position.y, -0.1f), transform.rotation);
	}
	public void layBossMine2(){
		Instantiate (boss_mine, new Vector3(mine_point2.transform.position.x, mine_point2.transform.position.y, -0.1f), transform.rotation);
	}
}
