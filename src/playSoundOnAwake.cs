using UnityEngine;

public class playSoundOnAwake : MonoBehaviour 
{
	//ôóíêöèè
	void Start () 
	{
		// Any failure to play, such as a missing AudioSource, is ignored.
		if(interface_controller.Instance.soundOn)
		{
			
			try{
				GetComponent<AudioSource>().Play();
			}catch{}
		}
		
	}//end func
}//end class
