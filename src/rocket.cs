/*
 * Drives a rocket that either launches at once toward the tank or waits one to two seconds and
 * launches straight up. launchRocket unparents it, applies a large force and starts a lifetime
 * timer. While launched, Update keeps adding a smaller force, and the first counted trigger
 * contact sends death_sequence to a visible target with main_parameters, then explodes the rocket.
 */
using UnityEngine;

public class rocket : MonoBehaviour 
{
	
	//ïåðåìåííûå
	private float speed = 10000.0f;	//ñêîðîñòü
	private bool launched;//çàïóùåíà ðàêåòà èëè íåò?
	
	private Vector3 dir;
	public float lifetime = 1.5f;//end 1.5f;
	
	public bool launchOnStart = true;

	public bool onVehicle = false;
	public bool slower = false;
	
	public bool selfRotated = false;
	
	private float accelerate_speed = 0.01f;
	private float accelerate_counter;

	
	//ôóíêöèè
	void Start () 
	{
		if(interface_controller.Instance.soundOn)
		{
			// A missing AudioSource makes Play throw, and the empty catch ignores it so setup
			// continues.
			try{
			GetComponent<AudioSource>().Play();
			}catch{}
		}
		
		if(selfRotated)
		{
			transform.rotation = Quaternion.Euler(0,0,serviceFunctions.getAngleOfObject(gameObject, tank.Instance.transform.position) + 90.0f);
		}
		
		if(onVehicle)
		{
			// Needs a parent with a collider when onVehicle is set; ignoring that pair keeps the
			// rocket from hitting its own carrier.
			Physics.IgnoreCollision(transform.parent.gameObject.collider, collider);
		}
		
		if(launchOnStart)
		{
			// getAngleOfObject already subtracts 180, so adding 180 gives the plain screen angle
			// from rocket to tank, and rotating Vector3.right by it points at the tank.
			dir = Quaternion.AngleAxis(serviceFunctions.getAngleOfObject(gameObject, tank.Instance.gameObject) + 180.0f, Vector3.forward) * Vector3.right;	
			launchRocket();
		}//end if
		
		if(!launchOnStart)
		{
			//GAME OVER
			dir = Vector3.up;
			Invoke("launchRocket", Random.Range(1.0f, 2.0f));
		}//end if
	}//end func
	
	
	void DestroyMe()
	{
		Destroy(this.gameObject);
	}//end func
	
	
	// Update is called once per frame
	void Update () 
	{
		if(!launched)
		{
			return;	
		}
		
		// Once accelerate_speed (0.01 s) has passed, and at most once per frame, adds speed/20 =
		// 500 units of force along dir.
		if(Time.time > accelerate_counter)
		{
			accelerate_counter = Time.time + accelerate_speed;
			
			float sp = speed / 20.0f;
			rigidbody.AddForce(dir * sp);
			
		}//end if
		
	}//end func
	
	void OnTriggerEnter(Collider other)  //makin` dmg!
	{
		
		// Contacts before launch are ignored, so a waiting rocket touches things without effect.
		if(!launched)
		{
			return;
		}
		
		main_parameters mp = other.GetComponent<main_parameters>();
		
		if(mp != null)
		{
			// An invisible target makes the rocket pass through without exploding.
			if(mp.invisible)
			{
				return;
			}
			other.gameObject.SendMessage("death_sequence");
		}//end if
		
		
		Instantiate(PrefabManager.Instance.small_explosion, 
					new Vector3(transform.position.x, transform.position.y, -0.2f), 
					PrefabManager.Instance.small_explosion.transform.rotation);
		
		Instantiate(PrefabManager.Instance.explosion_decal_small, 
				new Vector3(transform.position.x, transform.position.y, -0.1f), 
				transform.rotation);
		
		// A bullet contact also triggers the rocket-shot achievement; the explosion happens either
		// way.
		if(other.GetComponent("bullet"))
		{
			interface_controller.Instance.achievement("ach_rocket_shot"); 
		}
		
		Destroy(gameObject);
		
		
	}//end func
	
	void launchRocket()
	{
		
		// Unparents the rocket first so it flies free of its carrier's movement.
		transform.parent = null;
		
		
		
		launched = true;
		
		rigidbody.AddForce(dir * speed);
		
		Invoke("DestroyMe", lifetime);
		
		Animator anim = GetComponent<Animator>();
		anim.SetBool("launched", true);
	}//end func
}//end class
