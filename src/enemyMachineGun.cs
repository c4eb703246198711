/*
 * A turret that, once activated, turns toward the player's tank every frame. It fires on a timer
 * that reschedules itself: the first shot comes after fireTime, then one every fireRate seconds.
 * Each shot spawns the weapon at weapon_point plus a muzzle flash parented to the gun. No shot is
 * made while the gun is disabled or napalm is active.
 */
using UnityEngine;

public class enemyMachineGun : MonoBehaviour {

	//variables
	
	public GameObject weapon;
	public GameObject weapon_point;
	public bool activated;
	public bool front_gun;
	
	public GameObject machineShot;
	public int machineShotInverted;
	
	public float fireTime = 3.5f; 
	public float fireRate = 1f; 
	public bool isEnabled = true;
	
	void Start () 
	{
		Invoke ("fire", fireTime);
	}
	
	void Update () 
	{
		if (activated) {
			
			int offset = 90;
			
			if (front_gun)
			{
				// Front guns use the opposite 90° offset, turning them 180° from rear ones.
				offset = -90;
			}
			
			transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(gameObject, tank.Instance.transform.position) - offset);
		}		
	}	
		

	void fire ()
	{
		if (isEnabled && !tank.Instance.napalmEnabled)
		{
			Instantiate (weapon, new Vector3(weapon_point.transform.position.x,weapon_point.transform.position.y,-0.2f), Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z));
			
			GameObject shotMachine = Instantiate(machineShot, new Vector3(weapon_point.transform.position.x, weapon_point.transform.position.y, -0.25f), Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - machineShotInverted)) as GameObject;
			shotMachine.transform.parent = transform;
		}
		// The timer is rescheduled even when no shot was made, so firing resumes once allowed.
		Invoke ("fire", fireRate);
	}
	
}
