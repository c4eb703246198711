/*
 * Gives a spawned object a 40-second life and plays its audio on start when sound is on.
 * death_sequence hands off to this object's main_parameters explosion.
 */
using UnityEngine;

public class common_behavior : MonoBehaviour {

	public common_behavior ()
	{
		
	}
	
	void Start ()
	{
		Invoke("destroyMe", 40);
		if (interface_controller.Instance.soundOn)
		{
			try{
				GetComponent<AudioSource>().Play();
			}
			catch{}
		}
	}
	
	void death_sequence () 
	{
		objectExplosion();
	}
	
	private void destroyMe ()
	{
		Destroy (gameObject);
	}
	
	private void objectExplosion ()
	{
		main_parameters m = gameObject.GetComponent<main_parameters>();
		m.objectExplosion();
	}


}
