using UnityEngine;

public class destroyAnimation : MonoBehaviour {

	public destroyAnimation () {}
	// Use this for initialization
	void Start () {
		
	}
	

	/// <summary>
	/// Called by name, presumably from an animation event at the end of the clip.
	/// </summary>
	void destroyAfterPlay ()
	{
		Destroy(gameObject);
	}
}
