/*
 * Destroys its game object timeBeforeDestroy seconds after Start.
 */
using UnityEngine;

public class destroyAfterTime : MonoBehaviour {

	public float timeBeforeDestroy = 0;
	
	void Start () {
		Invoke("destroyMe",timeBeforeDestroy);
	}
	
	private void destroyMe ()
	{
		DestroyObject(gameObject);
	}
}
