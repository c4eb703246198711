/*
 * Scenery that is knocked away once when touched by a cannon target, the tank or an explosion
 * ring. It slides and spins until stop runs, then never reacts again.
 */
using UnityEngine;

public class enviroment_active : MonoBehaviour {

	float fly_speed = 1f;
	float fly_time = 0.2f;
	
	public bool isPushed;
	bool isPushedOnce;
	
	Vector3 pushFromAngle;
	
	void Start () 
	{	
		
	}

	void Update () 
	{	
		if (isPushed)
		{
			transform.Translate(-pushFromAngle * (Time.deltaTime * fly_speed));
			transform.Rotate(0,0, Time.deltaTime * 500);
			
			// Depth is pinned to -0.1 while the object flies.
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.1f);
			
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (isPushed || isPushedOnce)
			return;
		
		main_parameters m = other.GetComponent<main_parameters>();
		
		if (m != null) 
        {
			
			// Below y -620, a hit from a main_parameters object removes the scenery instead of
			// pushing it.
			if (transform.position.y < -620)
			{
				DestroyObject(gameObject);
				return;
			}
				
			
			if (m.isCannonTarget) {									
				pushed(other.gameObject);
			}
			
		}
		
		if (other.GetComponent("tank")) {	
			pushed(other.gameObject);
		}
		
		if (other.GetComponent("explosion_ring")) {	
			pushed(other.gameObject);
		}
		
	}
	
	void pushed (GameObject pusher)
	{	
		isPushedOnce = true;
		
		
		isPushed = true;
		
		pushFromAngle = pusher.transform.position;
		
		// The push vector is the pusher's position with x and y made positive. Update translates
		// against it, and an explosion ring negates it, reversing the direction.
		pushFromAngle = new Vector3(Mathf.Abs(pushFromAngle.x), Mathf.Abs(pushFromAngle.y), pushFromAngle.z);		
			
		
		if (pusher.GetComponent("explosion_ring"))
		{
			pushFromAngle = -pushFromAngle;
		}
		
		fly_speed = 1f;
		fly_time = 0.2f;
		// An explosion ring pushes at 1.5 for 0.8 s instead of 1 for 0.2 s.
		if (pusher.GetComponent("explosion_ring")) 
		{	
			fly_speed = 1.5f;
		}
		if (pusher.GetComponent("explosion_ring")) 
		{	
				fly_time = 0.8f;
		}		
		
		CancelInvoke ("stop");
		Invoke ("stop", fly_time);
	}
	
	void stop ()
	{
		isPushed = false;
	}


}
