using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class tankWheels : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
}
