using UnityEngine;

public class radar_mark : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{

	}//end func
	
	// Update is called once per frame
	void Update () 
	{
		// Pins the mark to the radar row at y -600 and drops it once its owner falls below that
		// row.
		transform.position = new Vector3(transform.position.x, -600.0f, transform.position.z);
		if(transform.position.y < transform.parent.position.y)
		{
			Destroy(this.gameObject);
		}
	}//end func
}//end class
