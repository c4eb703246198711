/*
 * Clears the Animator's Init bool, using the animator cached in Start.
 */
using UnityEngine;

public class UI_element : MonoBehaviour {
    private Animator animator;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
    public void resetInit()
    {
        animator.SetBool("Init", false);
    }
}
