using UnityEngine;

public class UIhider : MonoBehaviour {
	public Transform par;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
