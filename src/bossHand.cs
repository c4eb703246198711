/*
 * Tracks a boss hand's health. A hit from a fire object or from a non-enemy bullet removes one
 * point, rescales the health bar and reports to tank.checkSpecial. At zero hp the hand explodes,
 * calls checkHands on its parent boss, and destroys itself.
 */
using UnityEngine;

public class bossHand : MonoBehaviour {

	private int hp;
	public GameObject bar;
	public int max_hp = 5;
	public bool isLeft = true;

	// Use this for initialization
	void Start () {
		hp = max_hp;
	}
	
	void OnTriggerEnter(Collider other){
		Animator anim = GetComponent<Animator> ();
		if(other.GetComponent("fire")){
			hp = hp - 1;
			tank.Instance.checkSpecial(1);
			refreshBar();
			// The test is == 0, so only the hit that brings hp to exactly zero destroys the hand.
			if(hp == 0){
				destroyHand();
			}
			anim.Play("bullet_hit");
		}
		bullet bullet = other.gameObject.GetComponent<bullet>();
		if (bullet == null){
			return;
		}
		if (bullet.enemyBullet){
			return;
		}
		if(interface_controller.Instance.soundOn){
			try{
				GetComponent<AudioSource>().Play();
			} catch {
			}
		}
		hp--;
		tank.Instance.checkSpecial(1);
		refreshBar();
		if(hp == 0){
			destroyHand();
		}
		anim.Play("bullet_hit");
	}
	void refreshBar(){
		// The bar's y scale is the fraction of health left; for example, max_hp 5 and hp 3 give
		// 0.6.
		float coef = 1f / max_hp;
		bar.transform.localScale = new Vector3(bar.transform.localScale.x, hp * coef, bar.transform.localScale.z);
	}
	void destroyHand(){
		Instantiate(PrefabManager.Instance.cannon_explosion, new Vector3(transform.position.x, transform.position.y, -0.28f), PrefabManager.Instance.cannon_explosion.transform.rotation);
		Instantiate(PrefabManager.Instance.cannon_explosion_decal, new Vector3(transform.position.x, transform.position.y, -0.1f), transform.rotation);
		boss bo = transform.parent.gameObject.GetComponent<boss> ();
		bo.checkHands (isLeft);
		DestroyObject (gameObject);
	}
}
