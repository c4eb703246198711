/*
 * A component that carries only a public isBlood flag.
 */
using UnityEngine;

public class enviromentSettings : MonoBehaviour {

	public bool isBlood;

	void Start () 
	{
		
	}
}
