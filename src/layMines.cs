/*
 * Spawns copies of the mine object at this object's x and y, then reschedules itself to lay
 * another every minesPeriod seconds. The chain starts after two seconds when fromStart is set, or
 * after triggerMine's delay.
 */
using UnityEngine;

public class layMines : MonoBehaviour 
{
	
	public GameObject mine;
	public float minesPeriod = 3.0f;
	
	public bool fromStart = false;
	
	// Use this for initialization
	void Start () 
	{
		if(fromStart)
		{
			Invoke("layMine", 2.0f);	
		}
	}
	
	public void layMine()
	{
		
		Instantiate(mine, new Vector3(transform.position.x, transform.position.y, -0.1f), transform.rotation);
		
		Invoke("layMine", minesPeriod);
		
	}//end func
	
	
	public void triggerMine(float triggerTime)
	{
		// Each call starts its own self-repeating chain, so calling this while a chain is running
		// makes mines appear twice as often.
		Invoke("layMine", triggerTime);
	}
	
	
}//end class
