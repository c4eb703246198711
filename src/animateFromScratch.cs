/*
 * Grows an object from a fifth of its scale back to its inspector scale over half a second, with
 * an optional random starting rotation.
 */
using UnityEngine;

public class animateFromScratch : MonoBehaviour {

	public Vector3 init_size;
	public Vector3 current_size;
	public float step;
	public bool randomRotation = false;
	public bool bloodrandomRotation = false;
	// Use this for initialization
	void Start () {
		init_size = transform.localScale;
		transform.localScale = transform.localScale / 5f;
		current_size = transform.localScale;
		step = 0f;
		if(randomRotation){
			transform.rotation = Quaternion.Euler(Random.value * 360f, 270f, 90f);
		}
		if(bloodrandomRotation){
			transform.rotation = Quaternion.Euler(0f, 0f, Random.value * 360f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// step reaches 1 after 0.5 s; Lerp clamps values above 1, so the scale then stays at
		// init_size.
		step = step + Time.deltaTime * 2f;
		transform.localScale = Vector3.Lerp (current_size, init_size, step);
	}
}
