/*
 * Makes the object wander and lay mines. It picks a random point, turns toward it and moves there
 * at move_speed. After a one-second pause it lays a land mine and picks the next point, repeating
 * for as long as the object exists.
 */
using UnityEngine;

public class planter : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{
		newMovingPoint();
	}//end func
	
	private Vector3 movingTarget;
	private Vector3 init_position;
	private float start_time;
	private bool goingToPoint;
	
	public float move_speed;
 
	// Update is called once per frame
	void Update () 
	{
		if(goingToPoint)
		{
			transform.position = Vector3.MoveTowards(transform.position, movingTarget, Time.deltaTime * move_speed);
		
			// Exact equality holds because MoveTowards lands precisely on the target once the
			// remaining distance fits in one step.
			if(transform.position == movingTarget)
			{
				transform.rotation = Quaternion.Euler(0,0,0);//øåë äðóãîé ðàçâîðîò
				
				// Clearing the flag stops movement and keeps lay_mine from being scheduled again
				// on every later frame.
				goingToPoint = false;
				Invoke("lay_mine", 1.0f);
			}
		}//end if
		
	}//end func
	
	
	void newMovingPoint()
	{
		// The int overload of Random.Range gives -300..299 and -150..149; keeping the current z
		// confines movement to the plane.
		movingTarget = new Vector3(Random.Range(-300, 300), Random.Range(-150, 150),transform.position.z); 
		transform.rotation = Quaternion.Euler(0,0,serviceFunctions.getAngleOfObject(gameObject, movingTarget) - 90.0f);
		
		init_position = transform.position;
		start_time = Time.time;
		
		goingToPoint = true;
	}//end func
	
	void lay_mine()
	{
		Instantiate(PrefabManager.Instance.land_mine,
			new Vector3(transform.position.x, transform.position.y, -0.1f), 
			PrefabManager.Instance.land_mine.transform.rotation);
		
		newMovingPoint();
	}//end func
}//end class
