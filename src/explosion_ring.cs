/*
 * A ring object destroyed one second after start; its flags mark enemy or fire rings.
 */
using UnityEngine;

public class explosion_ring : MonoBehaviour {

	public bool enemyExplosionRing;
	public bool fireRing;
	
	public explosion_ring () {}
	
	void Start () 
	{
		Invoke ("destroyMe", 1f);
	}
	
	void destroyMe ()
	{
		DestroyObject(gameObject);
	}
	
}
