/*
 * Each frame, keeps a shadow offset by slideX and slideY from its parent while keeping its own
 * depth.
 */
using UnityEngine;

public class copter_shadow : MonoBehaviour {

	public float slideX = 2;
	public float slideY = 2;

	void Start ()
	{
		
	}
	
	void Update () 
	{
		transform.position = new Vector3(transform.parent.position.x + slideX, transform.parent.position.y + slideY, transform.position.z);
	}

}
