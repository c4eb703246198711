/*
 * Launches a projectile once with a physics force and destroys it after lifetime seconds or at its
 * first relevant trigger contact. Player bullets fly toward the mouse and enemy bullets toward the
 * tank. Some enemy bulletType values override the speed and direction.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	public bool enemyBullet;
	private float speed = 30000;
    public float lifetime = 1.5f;
	public bool fireBullet = false;
	public int bulletType = 0;
	public AudioSource hitArmor;
	void Start() {
		if(interface_controller.Instance.soundOn){
			try{
				GetComponent<AudioSource>().Play();
			} catch {
			}
		}
		// The aim toward the mouse is computed first, and enemy bullets replace it on the next
		// line.
		Vector3 direction = Quaternion.AngleAxis(serviceFunctions.getAngleOfMouse(gameObject) - 90, Vector3.forward) * Vector3.right;
		if(enemyBullet){
			direction = Quaternion.AngleAxis(serviceFunctions.getAngleOfObject(gameObject, tank.Instance.transform.position) + 180, Vector3.forward) * Vector3.right;
		}
		if(!enemyBullet){
			speed = 45000;
		}
		// Type 4 sets the speed for both sides, and no later branch changes it.
		if(bulletType == 4){
			speed = 70000;
		}
		if(enemyBullet){
			// Types 1, 2 and 5 fly in fixed directions (up-left, up-right, straight up) whatever
			// the tank's position; the diagonal vectors have a length of about 1.41, so their
			// force is that much larger than the speed alone.
			if(bulletType == 1){
				speed = 25000;
				direction = Vector3.up - Vector3.right;
			}
			if(bulletType == 2){
				speed = 25000;
				direction = Vector3.up + Vector3.right;
			}
			if(bulletType == 3){
				speed = 120000;
			}
			if(bulletType == 5){
				speed = 25000;
				direction = Vector3.up;
			}
			if(bulletType == 6){
				speed = 25000;
			}
		}
		rigidbody.AddForce(direction * speed);
		Invoke("DestroyMe", lifetime);
	}

	private void DestroyMe() {
		Destroy(gameObject);
	}

	void OnTriggerEnter (Collider other) {
		// Other bullets and tank wheels are ignored; player bullets pass through the tank, and
		// enemy bullets react only to the tank.
		if(other.GetComponent("bullet")){
			return;
		}
		if(other.GetComponent("tankWheels")){
			return;
		}
		if(other.GetComponent("tank") && !enemyBullet){
			return;
		}
		if(!other.GetComponent("tank") && enemyBullet){
			return;
		}
		if(other.GetComponent("bossHand")){
			Instantiate(PrefabManager.Instance.bullet_hit, transform.position, transform.rotation);
		}
		if(other.GetComponent("boss")){
			Instantiate(PrefabManager.Instance.bullet_hit, transform.position, transform.rotation);
		}
		main_parameters mp = other.GetComponent<main_parameters>();
		if(mp != null){
			// A hit on an invisible target is ignored, so the bullet keeps flying.
			if(mp.invisible){
				return;
			}
			// The hit spark appears only on cannon targets or on targets with more than 1 hp.
			if(mp.isCannonTarget || mp.hp > 1){
				Instantiate(PrefabManager.Instance.bullet_hit, transform.position, transform.rotation);
			}
		}
		if(fireBullet){
			Instantiate(PrefabManager.Instance.fireRing, new Vector3(transform.position.x, transform.position.y, -0.11f), Quaternion.Euler(0, 0, 0));
		}
		Destroy(gameObject);
	}
}
