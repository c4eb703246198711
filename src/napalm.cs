/*
 * Creates a napalm area. napalmOnPlace deactivates the object and starts napalmGen, which spawns
 * fire marks with fire children and repeats every quarter second. After ten seconds
 * disableNapalmGen cancels the loop and destroys the object.
 */
using UnityEngine;

public class napalm : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{
	}//end func
	
	public void napalmOnPlace()
	{
		gameObject.SetActive(false);
		
		Invoke("disableNapalmGen", 10.0f);
		
		napalmGen();
	}//end func
	
	void napalmGen()
	{
				
		// i takes -260, -60 and 140, giving three columns per wave, each jittered by up to 60 in x
		// and y around y -650.
		for(int i = -260; i < 261; i+= 200)
		{
			GameObject fire_m = Instantiate(PrefabManager.Instance.fire_mark, new Vector3(i + Random.Range(-60.0f, 60.0f), 
				-650.0f + Random.Range(-60.0f, 60.0f), -0.1f), Quaternion.Euler(0,0,0)) as GameObject;
			
			GameObject fire_ = Instantiate( PrefabManager.Instance.fire, new Vector3(fire_m.transform.position.x, fire_m.transform.position.y, -0.14f), Quaternion.Euler(0,0,0)) as GameObject;
			
			fire_.transform.parent = fire_m.transform;
		}
		
		// Reschedules itself; only the CancelInvoke in disableNapalmGen ends the loop.
		Invoke("napalmGen", 0.25f);
		
	}//end func
	
	void disableNapalmGen()
	{
		CancelInvoke("napalmGen");	
		Destroy(gameObject);
		
	}//end func
}//end class
