using UnityEngine;

/// <summary>
/// Lays a tire mark at the wheel every tire_speed seconds; none while tire_speed is 0.
/// </summary>
public class tire_markings : MonoBehaviour 
{
	public float tire_speed = 0;
	private float tire_counter;
	
	//функции
	void Start () 
	{
		
	}//end func
	
	void Update () 
	{
		if (tire_speed == 0)
		{
			return;
		}
		
		// the marks carry tireMarksMoving and scroll away with the ground
		if (Time.time >= tire_counter)
		{
			tire_counter = Time.time + tire_speed;
			
			Instantiate(PrefabManager.Instance.JeepTireMarkPrefab, 
				new Vector3(transform.position.x, transform.position.y, -0.09f), 
				transform.rotation);
		}
	}//end func
}//end class
