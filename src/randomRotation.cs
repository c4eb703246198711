using UnityEngine;

/// <summary>
/// Gives a random facing from 0 to 360 degrees on spawn.
/// </summary>
public class randomRotation : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{
		transform.rotation = Quaternion.Euler(0,0, Random.value * 360);	
	}//end func
}//end class
