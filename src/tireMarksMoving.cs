using UnityEngine;

/// <summary>
/// Scrolls the object up with the ground, as terrainMovement moves the tiles, while isMoved is set.
/// </summary>
public class tireMarksMoving : MonoBehaviour 
{
	public bool isMoved = true;
	
	//функции
	void Start () 
	{
		
	}//end func
	
	void Update () 
	{
		if (isMoved)
		{
			transform.position += Vector3.up * game_init.mainSpeed * Time.deltaTime;
		}
	}//end func
}//end class
