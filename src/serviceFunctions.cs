/*
 * Provides static helpers for the other scripts. They convert between screen fractions and
 * origin-centred world positions using game_init's screen size, read the mouse world position, and
 * give screen-space angles from an object to the mouse, another object or a point. The angle
 * helpers project through Camera.main, so a main camera must exist.
 */
using UnityEngine;

public class serviceFunctions : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{
		
	}//end func
	
	public static Vector3 getPixelSize(GameObject obj)
	{
		// Scales each axis by ten, so localScale (3,2,1) gives (30,20,10).
		Vector3 PixelSize = new Vector3(obj.transform.localScale.x * 10.0f, obj.transform.localScale.y * 10.0f, obj.transform.localScale.z * 10.0f);
		return PixelSize;
	}//end func
	
	public static Vector3 getAbsoluteCoordinates(float x, float y, float z)
	{
		// x fractions 0..1 map to -width/2..width/2, and y is flipped so 0 is the top: with height
		// 480, y 0 gives 240 and y 1 gives -240. z passes through.
		Vector3 newCoord = new Vector3((game_init.screenWidth*x) - game_init.screenWidth/2, ((game_init.screenHeight*y) - game_init.screenHeight/2)*-1.0f, z);
		
		return newCoord;
	}//end func
	
	public static Vector3 getAbsoluteCoordinates(Vector3 pos)
	{
		float x = pos.x;
		float y = pos.y;
		float z = pos.z;
		
		Vector3 newCoord = new Vector3((game_init.screenWidth*x) - game_init.screenWidth/2, ((game_init.screenHeight*y) - game_init.screenHeight/2)*-1.0f, z);
		
		return newCoord;
	}//end func
	
	public static Vector3 getRelativeCoordinates(float x, float y, float z)
	{
		// Reverses getAbsoluteCoordinates for x and y: x -160 with width 640 gives 0.25, and y 240
		// with height 480 gives 0.
		Vector3 newCoord = new Vector3((x/game_init.screenWidth) + 0.5f, (-1.0f) * ((y - (game_init.screenHeight / 2))/(game_init.screenHeight)), z);
		
		return newCoord;
	}//end func
	
	public static Vector3 getCurrentMousePosition()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		
		return mousePos;
	}//end func
	
	public static float getAngleOfMouse(GameObject obj)
	{
		Vector3 dir = Input.mousePosition;
		// z is set, but only x and y feed Atan2, so it doesn't change the angle.
		dir.z = 5.23f;
		
		Vector3 objPos = Camera.main.WorldToScreenPoint(obj.transform.position);
		
		dir.x = dir.x - objPos.x; 
		dir.y = dir.y - objPos.y; 
		
		// Adds 90, so a mouse directly right of the object gives 90 and directly above gives 180.
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90;
		
		return angle;
	}//end func
	
	
	public static float getAngleOfObject(GameObject from_obj, GameObject to_obj)
	{
		Vector3 dir = Camera.main.WorldToScreenPoint(to_obj.transform.position);
		dir.z = 5.23f;
		
		Vector3 camPos = Camera.main.WorldToScreenPoint(from_obj.transform.position);
		
		dir.x = dir.x - camPos.x; 
		dir.y = dir.y - camPos.y; 
		
		// Subtracts 180 instead, so a target directly right gives -180 and directly above gives
		// -90; callers add 180 or subtract 90 for their own orientation.
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 180.0f;
		
		return angle;
	}//end func
	
	
	/// <summary>
	/// Does the same calculation with a world point as the target, as planter uses it.
	/// </summary>
	public static float getAngleOfObject(GameObject from_obj, Vector3 to_obj)
	{
		Vector3 dir = Camera.main.WorldToScreenPoint(to_obj);
		dir.z = 5.23f;
		
		Vector3 camPos = Camera.main.WorldToScreenPoint(from_obj.transform.position);
		
		dir.x = dir.x - camPos.x; 
		dir.y = dir.y - camPos.y; 
		
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 180.0f;
		
		return angle;
	}//end func 
}//end class
