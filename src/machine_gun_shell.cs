/*
 * Ejected shell-casing effect. Create spawns a machine-gun or cannon casing prefab and pushes it
 * with a fixed force. The component then moves it up for about a third of a second, then down
 * while shrinking, spins cannon casings, and destroys it after half a second.
 */
using UnityEngine;

public class machine_gun_shell : MonoBehaviour 
{
	//ïåðåìåííûå
	private float life_shell;
	public Vector3 start_angle;
	public bool isCannonShell  = false;
	
	public bool inverted = false;
	private Vector3 init_size;
	
	private float shell_rotation;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("DestroyMe", 0.5f);
		init_size = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		
		life_shell+= Time.deltaTime;
		
		if(life_shell < 0.35f)
		{
			transform.position += Vector3.up * 50.0f * Time.deltaTime;
		}
		// The two windows overlap between 0.34 and 0.35 s, where the up and down moves both apply
		// in one frame. Lerp's t is life_shell itself, so at 0.5 s the scale is 0.75 of init_size.
		if(life_shell > 0.34f)
		{
			
			transform.position += Vector3.down * 100.0f * Time.deltaTime;
			transform.localScale = Vector3.Lerp(init_size, init_size/2.0f, life_shell);
		}
		
		if(isCannonShell)
		{
			// Adds 25 degrees per frame rather than per second, so the spin speed follows the
			// frame rate.
			shell_rotation += 25.0f;
			transform.rotation = Quaternion.Euler(0,0,shell_rotation);	
		}
		
	}//end func
	
	public static GameObject Create(Vector3 pos, Quaternion rot, bool isCannonShell, bool inverted)
	{
		GameObject obj = null;
		
		if(!isCannonShell)
		{
			obj = Instantiate(PrefabManager.Instance.shell_machinegun, new Vector3(pos.x, pos.y, -0.25f), rot) as GameObject;
		}
		if(isCannonShell)
		{
			obj = Instantiate(PrefabManager.Instance.shell_cannon, new Vector3(pos.x, pos.y, -0.25f), rot) as GameObject;
		}
		
		// Each combination of flags reaches exactly one branch below, so the initial pos value is
		// always replaced.
		Vector3 dir = pos;
		if(!isCannonShell && !inverted)
		{
			dir = Quaternion.AngleAxis(serviceFunctions.getAngleOfMouse(obj) - 180.0f, Vector3.forward) * Vector3.right;	
		}
		if(!isCannonShell && inverted)
		{
			// Without the 180-degree turn used above, inverted casings leave in the opposite
			// direction.
			dir = Quaternion.AngleAxis(serviceFunctions.getAngleOfMouse(obj), Vector3.forward) * Vector3.right;	
		}
		
		if(isCannonShell)
		{
			dir = Quaternion.AngleAxis(130.0f, Vector3.forward) * Vector3.right;
		}
		
		float speed = 10000.0f;
		obj.rigidbody.AddForce(dir * speed);
				
		// Only isCannonShell is copied onto the component; inverted affects just the launch
		// direction.
		machine_gun_shell mgf = obj.GetComponent<machine_gun_shell>();
		mgf.isCannonShell = isCannonShell;
		
		return obj;
		
	}//end func
	
	void DestroyMe()
	{
		Destroy(this.gameObject);	
	}
}
