/*
 * Puts a spawned object on the left or right side, coordinating through enemyCreation's
 * leftBlocked and rightBlocked flags. The object is removed if both sides are taken; otherwise it
 * picks a free side at random and reserves it when blocksSide is set. It then tells its Animator
 * the side or moves to 30% or 70% of screen width. main_parameters.removeObject releases the
 * reservation.
 */
using UnityEngine;

public class selectSideOnInit : MonoBehaviour 
{
	//ïåðåìåííûå
	public bool onLeftSide = false;
	public bool blocksSide = false;
	
	//ôóíêöèè
	void Start () 
	{
		
		//øåë äðóãîé ðàçâîðîò
		
		if(enemyCreation.Instance.leftBlocked && enemyCreation.Instance.rightBlocked)
		{
			DestroyObject(this.gameObject);
			return;
		}
		
		
		bool leftSide = true;
		
		if(Random.value > 0.5f)
		{
			leftSide = false;
		}
		
		// These checks override the coin flip; both sides blocked at once already returned above.
		if(enemyCreation.Instance.leftBlocked)
		{
			leftSide = false;
		}
		
		if(enemyCreation.Instance.rightBlocked)
		{
			leftSide = true;
		}
		
		if(blocksSide)
		{
			if(leftSide)
			{
				enemyCreation.Instance.leftBlocked = true;
			}
			if(!leftSide)
			{	
				enemyCreation.Instance.rightBlocked = true;
			}
		}
		
		Animator anim = gameObject.GetComponent<Animator>();
		
		if(anim != null)
		{
			anim.SetBool("leftSide", leftSide);
		}
		
		if(anim == null)
		{
			float x_pos = 0.30f;
			
			if(!leftSide)
			{
				x_pos = 0.70f;	
			}
			
			// getAbsoluteCoordinates maps 0.30 to 0.3 × width minus width/2, for example -128 on a
			// 640-wide screen. Only x is kept; y stays and z becomes -0.11.
			Vector3 sc = serviceFunctions.getAbsoluteCoordinates(x_pos, 0.0f, -0.20f);
			
			transform.position = new Vector3(sc.x, transform.position.y, -0.11f);
		}//end if
		
		onLeftSide = leftSide;
	}//end func
 
	

}//end class
