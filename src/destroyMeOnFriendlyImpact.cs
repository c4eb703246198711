/*
 * An empty component; it adds no behaviour of its own.
 */
using UnityEngine;

public class destroyMeOnFriendlyImpact : MonoBehaviour {

	public destroyMeOnFriendlyImpact () {}
	void Start () {
		
	}
}
