using UnityEngine;

public class removeThisObjectOnStartGame : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{
	
	}//end func
}//end class
