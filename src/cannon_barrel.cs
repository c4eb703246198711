/*
 * Animates barrel recoil. shotRebound sets a target one unit down in local y. Update moves the
 * barrel there at movementSpeed, then sets the target back to the start pose and returns it. Awake
 * puts the latest barrel in Instance.
 */
using UnityEngine;

public class cannon_barrel : MonoBehaviour {
	
	public static cannon_barrel Instance;
	
	public float movementSpeed = 15f;
	public Vector3 movingTarget;
	public bool rebound;
    public bool rebound_back;
    public Vector3 initial_pos;
    

	void Start () {
		initial_pos = transform.localPosition;
	}
	
	void Update () {		
		if (rebound || rebound_back) {
			float z = movementSpeed * Time.deltaTime;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, movingTarget, z);
			// Exact equality works because MoveTowards returns the target itself once it is within
			// one step.
			if (transform.localPosition == movingTarget) {
				if (rebound_back) {
					rebound_back = false;
				}				
				if (rebound) {
					movingTarget = initial_pos;
					rebound = false;
					rebound_back = true;
				}
			}
		}
	}
	
	public void shotRebound () {
		rebound = true;
        movingTarget = new Vector3(transform.localPosition.x, transform.localPosition.y - 1, transform.localPosition.z);
	}
	
	void Awake () {
		Instance = this;
	}
}
