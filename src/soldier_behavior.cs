/*
 * Controls an enemy foot soldier that walks to a point, turns to face the tank and shoots. After
 * each shot it randomly fires again, walks to a new point or retreats downward. Invoke timers
 * sequence all of this, and they share the isDeath and movingTargetSetFire flags, so each death
 * path sets isDeath and cancels the pending timers. Update moves the soldier while it is alive and
 * plays the knockback or burning run after death. OnTriggerEnter sorts collisions into blood
 * effects, crushing, explosions, fire, logs, slowdown zones and cannon targets.
 */
using UnityEngine;

public class soldier_behavior : MonoBehaviour {
	
	private Animator animator;
	/// <summary>
	/// Speed in units per second for MoveTowards. A burning soldier runs at three times this.
	/// Slowdown contacts divide it, and repeated contacts compound the division.
	/// </summary>
	public float move_speed = 80.0f;
	
	private main_parameters m_parameters;
	private Vector3 movingTarget;
	/// <summary>
	/// True while walking. It is cleared once the walk time ends, so each walk schedules fire only
	/// once.
	/// </summary>
	private bool goingToPoint = true;
	private Vector3 init_position;
	/// <summary>
	/// Seconds after start_time that the soldier keeps walking before it turns to shoot.
	/// </summary>
	private float movement_time;
	private float start_time;
	private float death_time;
	private bool isDeath;
	private bool deathAndStill;
	/// <summary>
	/// Knockback vector applied during the first 0.5 s after death.
	/// </summary>
	private Vector3 deathFromAngle;
	/// <summary>
	/// Random point within 50 units on x and y. While burning, setFireMovingTarget picks a new one
	/// every 0.2 s.
	/// </summary>
	private Vector3 movingTargetFire;
	public GameObject weapon;
	public GameObject weapon_point;
	/// <summary>
	/// Set by runFromField, so the sonic generator check starts a retreat only once.
	/// </summary>
	private bool runningFromField;
	/// <summary>
	/// True while the soldier is burning. It also selects the combined-death achievements.
	/// </summary>
	private bool movingTargetSetFire;
	public GameObject center;
	/// <summary>
	/// Set by fire deaths, so the knockback branch places no blood decal.
	/// </summary>
	private bool noBlood;
	
	public AudioSource deathSimple;
	public AudioSource deathSquashed;
	public AudioSource deathFire;
	
	void Start () {
		// The soldier is parented to the last terrain tile's pivot, so it moves with that tile.
		// With no tile, it destroys itself before any other setup runs.
		if (tank.Instance.lastTerrainTile != null) {
			terrainMovement t = tank.Instance.lastTerrainTile.GetComponent<terrainMovement>();
			transform.parent = t.pivot.transform;
		}
		if (tank.Instance.lastTerrainTile == null) {
			Destroy(this.gameObject);
			return;
		}
		this.animator = GetComponent<Animator>();
		m_parameters = GetComponent<main_parameters>();
		newMovingPoint();
		// This overrides the 30 s that newMovingPoint just set. Random.value lies in [0,1], so the
		// first walk lasts 2 to 3 s.
		movement_time = Random.value*1.0f+2.0f;
		// Starts the proximity loop, which reschedules itself every 0.5 s until the soldier dies.
		Invoke("carCheck", 1.0f);
	}
	
	void Update () {
		if (isDeath) {
			if (!deathAndStill && !movingTargetSetFire) {
				// For the first 0.5 s the body slides along deathFromAngle scaled by 0.4 times
				// deltaTime. At 60 fps that is about 0.0067 of the vector per frame.
				if (Time.time-death_time < 0.5f) {
					transform.Translate(deathFromAngle*(Time.deltaTime*0.4f));
				}
				// After 0.5 s the body is pushed to z -0.1, just behind the blood decal at -0.09.
				// deathAndStill then ends this branch.
				if (Time.time-death_time >= 0.5f) {
					if (!noBlood) {
						Instantiate(PrefabManager.Instance.blood_decal, new Vector3(this.transform.position.x, this.transform.position.y, -0.09f), this.transform.rotation);
					}
					this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -0.1f);
					deathAndStill = true;
				}
			}
			// Burning soldiers keep running even though isDeath is already set.
			if (movingTargetSetFire) {
				this.transform.position = Vector3.MoveTowards(this.transform.position, movingTargetFire, Time.deltaTime*(move_speed*3.0f));
			}
		}
		
		if (!isDeath) {
			// The return skips walking for this frame after the retreat is set up.
			if (tank.Instance.sonicGeneratorEnabled && !runningFromField) {
				runFromField();
				return;
			}
			if (Time.time-start_time <= movement_time) {
				this.transform.position = Vector3.MoveTowards(this.transform.position, movingTarget, Time.deltaTime*move_speed);
			}
			// The subtraction of 90 turns the soldier's facing toward the tank, as in every
			// rotation in this class.
			if (Time.time-start_time > movement_time) {
				this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,tank.Instance.transform.position) - 90);
				if (goingToPoint) {
					goingToPoint = false;
					Invoke("fire", 0.1f);
				}
			}
		}
	}
	
	void fire() {
		if (isDeath) {
			return;
		}
		animator.SetInteger("state", 1);
		animator.Play("shoot");
		Instantiate(weapon, new Vector3(weapon_point.transform.position.x, weapon_point.transform.position.y, -0.25f), Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z));
		// Random roll: 0.3 or less means a retreat in 0.5 s (30%), above 0.3 up to 0.5 means
		// another shot in 2 s (20%), and the rest means a new walk in 0.5 s. For example, 0.4
		// gives another shot.
		float newAction = Random.value;
		if (newAction <= 0.3f) {
			Invoke("runFromField", 0.5f);
		}
		if (newAction > 0.3f && newAction <= 0.5f) {
			Invoke("fire", 2.0f);
		}
		if (newAction > 0.5f) {
			Invoke("newMovingPoint", 0.5f);
		}
	}
	
	void carCheck() {
		if (isDeath) {
			return;
		}
		// The soldier retreats when the tank is within 70 units horizontally and 500 vertically.
		if (Mathf.Abs(tank.Instance.transform.position.x - this.transform.position.x) < (70.0f)) {
			if (Mathf.Abs(tank.Instance.transform.position.y - this.transform.position.y) < (500.0f)) {
				runFromField();
			}
		}
		Invoke("carCheck", 0.5f);
	}
	
	/// <summary>
	/// The target x is 0.9 when the tank's x is negative and 0.1 otherwise, with y -0.5, mapped
	/// through getAbsoluteCoordinates. The walk lasts 30 s before the next shot.
	/// </summary>
	void newMovingPoint() {
		if (isDeath) {
			return;
		}
		movement_time = 30.0f;
		float xCoordinates = 0.1f;
		if (tank.Instance.transform.position.x < 0.0f) {
			xCoordinates = 0.9f;
		}
		movingTarget = serviceFunctions.getAbsoluteCoordinates(xCoordinates, -0.5f, this.transform.position.z);
		this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,movingTarget) - 90);
		init_position = this.transform.position;
		start_time = Time.time;
		animator.SetInteger("state", 0);
		goingToPoint = true;
	}
	
	/// <summary>
	/// If the soldier is already burning, a bullet death also awards the fire-and-bullet
	/// achievement. Cancelling stopBurning keeps that handler from counting the same kill a second
	/// time.
	/// </summary>
	void death_sequence() {
		if (interface_controller.Instance.soundOn) {
			try {
				deathSimple.Play ();
			}
			catch {}
		}
		if (movingTargetSetFire) {
			interface_controller.Instance.achievement("ach_death_from_fireAndBullet");
		}
		CancelInvoke("setFireMovingTarget");
		CancelInvoke("stopBurning");
		movingTargetSetFire = false;
		game_init.gameStatistics[1]++;
		isDeath = true;
		CancelInvoke("carCheck");
		CancelInvoke("newMovingPoint");
		CancelInvoke("fire");
		this.collider.enabled = false;
		death_time = Time.time;
		deathFromAngle = tank.Instance.transform.position;
		this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,tank.Instance.transform.position) - 90);
		deathFromAngle = new Vector3(deathFromAngle.x*1.0f, deathFromAngle.y*1.0f, deathFromAngle.z);
		if (m_parameters.type == main_parameters.BAZOOKA) {
			Instantiate(PrefabManager.Instance.bazooka_decal, new Vector3(this.transform.position.x, this.transform.position.y, -0.11f), Quaternion.Euler(0, 0, Random.value*360.0f));
		}
		animator.SetInteger("state", 5);
	}
	
	void death_sequence_from_explosion (GameObject death_angle) {
		// Sound is throttled by the shared game_init.explosionSound time, so all soldiers together
		// play at most one explosion death sound per 0.2 s.
		if (interface_controller.Instance.soundOn && Time.time - game_init.explosionSound > 0.2f) {
			game_init.explosionSound = Time.time;
			try {
				deathSimple.Play ();
			}
			catch {}
		}
		if (movingTargetSetFire) {
			interface_controller.Instance.achievement("ach_death_from_fireAndExplosion");
		}
		if (!movingTargetSetFire) {
			interface_controller.Instance.achievement("ach_death_from_explosion");
		}
		CancelInvoke("setFireMovingTarget");
		CancelInvoke("stopBurning");
		movingTargetSetFire = false;
		game_init.gameStatistics[1]++;
		isDeath = true;
		CancelInvoke("carCheck");
		CancelInvoke("newMovingPoint");
		CancelInvoke("fire");
		this.collider.enabled = false;
		death_time = Time.time;
		deathFromAngle = death_angle.transform.position;
		this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,death_angle) - 90);
		// The knockback uses the absolute x and y of the explosion object's position.
		deathFromAngle = new Vector3(Mathf.Abs(deathFromAngle.x*1.0f), Mathf.Abs(deathFromAngle.y), deathFromAngle.z);
		if (m_parameters.type == main_parameters.BAZOOKA) {
			Instantiate(PrefabManager.Instance.bazooka_decal, new Vector3(this.transform.position.x, this.transform.position.y, -0.11f), Quaternion.Euler(0, 0, Random.value*360.0f));
		}
		animator.SetInteger("state", 5);
	}
	
	/// <summary>
	/// The kill is not counted and the collider stays on here. stopBurning does both 2 s later.
	/// Setting isDeath stops the alive timers.
	/// </summary>
	void death_sequence_from_fire (GameObject death_angle) {
		if (interface_controller.Instance.soundOn && Time.time-game_init.fireSoundPlayed > 0.2f ) {
			game_init.fireSoundPlayed = Time.time;
			try {
				deathFire.Play ();
			}
			catch {}
		}
		interface_controller.Instance.achievement("ach_death_from_fire");
		isDeath = true;
		noBlood = true;
		CancelInvoke("carCheck");
		CancelInvoke("newMovingPoint");
		CancelInvoke("fire");
		death_time = Time.time;
		this.setFireMovingTarget();
		Invoke("stopBurning", 2.0f);
		GameObject fire = Instantiate(PrefabManager.Instance.fire, new Vector3(this.center.transform.position.x, this.center.transform.position.y, -0.13f), Quaternion.Euler(0, 0, 0)) as GameObject;
		// Parenting the fire effect to the soldier makes it follow the burning run.
		fire.transform.parent = this.transform;
	}
	
	void setFireMovingTarget() {
		movingTargetSetFire = true;
		movingTargetFire = new Vector3(this.transform.position.x + Random.Range(-50.0f, 50.0f), this.transform.position.y + Random.Range(-50.0f, 50.0f), this.transform.position.z);
		this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,movingTargetFire) - 90);
		animator.SetBool("burn", true);
		Invoke("setFireMovingTarget", 0.2f);
	}
	
	/// <summary>
	/// Ends the burning run. It places the bazooka decal for that type, counts the kill and freezes
	/// the body. No blood is drawn, because noBlood is set.
	/// </summary>
	void stopBurning() {
		CancelInvoke("setFireMovingTarget");
		if (m_parameters.type == main_parameters.BAZOOKA) {
			Instantiate(PrefabManager.Instance.bazooka_decal, new Vector3(this.transform.position.x, this.transform.position.y, -0.11f), Quaternion.Euler(0, 0, Random.value*360.0f));
		}
		movingTargetSetFire = false;
		animator.SetInteger("state", 5);
		game_init.gameStatistics[1]++;
		this.collider.enabled = false;
		deathAndStill = true;
	}
	
	void runFromField() {
		if (isDeath) {
			return;
		}
		runningFromField = true;
		CancelInvoke("fire");
		CancelInvoke("newMovingPoint");
		animator.SetInteger("state", 0);
		start_time = Time.time;
		// The target lies 1000 units straight down, and with a walk time of 1000 s the soldier
		// keeps moving until something else removes it.
		movingTarget = new Vector3(this.transform.position.x, this.transform.position.y - 1000.0f, this.transform.position.z);
		movement_time = 1000.0f;
		init_position = this.transform.position;
		goingToPoint = true;
		this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,movingTarget) - 90);
	}
	
	/// <summary>
	/// The checks are not exclusive, so one collider can trigger several branches. Player bullets
	/// only spawn blood effects here and do not start a death.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		bullet bullet_parameters = other.gameObject.GetComponent<bullet>();
		if (bullet_parameters != null && !bullet_parameters.enemyBullet) {
			Instantiate(PrefabManager.Instance.blood_shot, this.transform.position, Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,tank.Instance.transform.position) + 90));
			Instantiate(PrefabManager.Instance.blood_shot_decal, this.transform.position, Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,tank.Instance.transform.position) + 90));
		}
		
		if (other.gameObject.GetComponent("tank")) {
			if (!movingTargetSetFire) {
				interface_controller.Instance.achievement("ach_smashed");
			}
			if (movingTargetSetFire) {
				interface_controller.Instance.achievement("ach_smashedAndFire");
			}
			smashed();
		}
		
		if (other.gameObject.GetComponent("explosion_ring")) {
			explosion_ring e = other.gameObject.GetComponent<explosion_ring>();
			if (!e.fireRing) {
				this.death_sequence_from_explosion(other.gameObject);
			}
			// A fire ring ignites only a living soldier that is not already burning.
			if (e.fireRing && !movingTargetSetFire && !isDeath) {
				this.death_sequence_from_fire(other.gameObject);
			}
		}
		
		if (other.gameObject.GetComponent("fire")) {
			if (!movingTargetSetFire && !isDeath) {
				this.death_sequence_from_fire(other.gameObject);
			}
		}
		
		enviroment_active logParameters = other.gameObject.GetComponent<enviroment_active>();
        if (logParameters != null) {
			// Only a pushed log kills, and earns the achievement.
			if (logParameters.isPushed) {
				interface_controller.Instance.achievement("ach_killed_by_log");
				this.death_sequence_from_explosion(other.gameObject);
			}
        }
		
		main_parameters otherMainParameters = other.gameObject.GetComponent<main_parameters>();
        if (otherMainParameters != null) {
			// Type 1001 divides speed by 3 and type 1002 by 8. For example, 80 becomes about 26.7
			// or 10.
			if (otherMainParameters.type == 1001) {
				this.move_speed = this.move_speed / 3.0f;
			}
			if (otherMainParameters.type == 1002) {
				this.move_speed = this.move_speed / 8.0f;
			}

			if (otherMainParameters.isCannonTarget) {
				// Below y -620 the soldier is removed without being counted. Otherwise it is
				// crushed and counted.
				if (this.transform.position.y < -620.0f) {
					Destroy(this.gameObject);
				}
				if (this.transform.position.y >= -620.0f) {
					this.smashed();
				}
			}
        }
	}

	/// <summary>
	/// Goes straight to deathAndStill, so the crushed body skips the knockback slide.
	/// </summary>
	void smashed() {
		if (interface_controller.Instance.soundOn) {
			try {
				deathSquashed.Play ();
			}
			catch {}
		}
		CancelInvoke("setFireMovingTarget");
		CancelInvoke("stopBurning");
		movingTargetSetFire = false;
		game_init.gameStatistics[1]++;
		isDeath = true;
		deathAndStill = true;
		CancelInvoke("fire");
		CancelInvoke("carCheck");
		CancelInvoke("newMovingPoint");
		this.collider.enabled = false;
		this.transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(this.gameObject,tank.Instance.transform.position) - 90);
		animator.SetInteger("state", 5);
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -0.09f);
		Instantiate(PrefabManager.Instance.blood_decal, new Vector3(this.transform.position.x, this.transform.position.y, -0.1f), this.transform.rotation);
	}
}
