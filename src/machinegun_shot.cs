using UnityEngine;

public class machinegun_shot : MonoBehaviour 
{
	//ïåðåìåííûå
	
	public static machinegun_shot Instance;
	
	
	// Use this for initialization
	void Start () 
	{
				
		
	}
	
	/// <summary>
	/// Last instance to wake becomes the shared Instance.
	/// </summary>
	void Awake()
    {
        Instance = this;
    }
	
}//end class
