/*
 * Reads taps and swipes each frame, and does nothing while ads are showing. A press raycasts
 * through every collider under the pointer. A tank hit checks special activation, UI elements pass
 * their name to buttons_check, and during play cannon targets go to tank_cannon. The press and
 * release positions make a swipe vector that moves the tank one lane.
 */
using UnityEngine;


public class controls : MonoBehaviour {

	public float minSwipeDist  = 0.0f;
    public float maxSwipeTime;
    private bool couldBeSwipe;
    public Vector2 startPos;
    public float swipeStartTime;
    public Vector2 firstPressPos;
    public Vector2 secondPressPos;
    public Vector2 currentSwipe;


    
	void Start () 
	{
		
    }
	
	void Update () 
	{
        if (interface_controller.Instance.onAds)
            return;
        
		if (Input.GetMouseButtonDown(0)) {
			Ray ray_touch = Camera.main.ScreenPointToRay(Input.mousePosition);		
			
			RaycastHit[] hitDown = Physics.RaycastAll(ray_touch);   
			if (hitDown != null)
			{
			    foreach( RaycastHit hit_element in hitDown ) 
			    {
					
					GameObject hitDownObject = hit_element.collider.gameObject;
					Debug.Log("tapped " + hitDownObject.name);
					tank t = hitDownObject.GetComponent<tank>();
					if (t != null)
					{	
						// Calls the shared tank.Instance rather than t, the tank that was hit.
						tank.Instance.checkSpecialActivation();
						
					}
					
					main_parameters m = hitDownObject.GetComponent<main_parameters>();
					UI_element UI_e = hitDownObject.GetComponent<UI_element>();
					if (UI_e != null)
					{
						interface_controller.Instance.buttons_check(hitDownObject.name);
					}
					
					if (m != null) 
			        {										
						// Outside play only the cannon target is skipped; other hits and the swipe go on.
						if (!game_init.gameIsStarted || game_init.pauseEnabled)
							continue;					
						
						if (m.isCannonTarget) {									
							tank_cannon.Instance.checkNewTarget(hitDownObject);
						}
						
					}				
					
			    }
			  
			}
			
		}
        
        if (Input.GetMouseButtonDown(0))
        {           
            firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0))
        {
            
            secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
			
			// The raw swipe vector is shown as debug text.
			game_init.debugText = currentSwipe.x + " " + currentSwipe.y;
			
			// The swipe must cover more than 95 pixels horizontally and less than 300 vertically.
			// Pressing at (500,400) and releasing at (380,450) gives (-120,50), which moves the
			// tank left; (-120,350) does nothing.
			if (currentSwipe.x < 0 && Mathf.Abs(currentSwipe.x) > 95 && currentSwipe.y > -300 && currentSwipe.y < 300)
			{	
				// Before the game starts a swipe is ignored; returning here ends Update, which has
				// no further steps anyway.
				if (!game_init.gameIsStarted)
					return;	
				tank.Instance.moveLeft();
			}
			if (currentSwipe.x > 0 && Mathf.Abs(currentSwipe.x) > 95 && currentSwipe.y > -300 && currentSwipe.y < 300)
			{	
				if (!game_init.gameIsStarted)
					return;	
				tank.Instance.moveRight();				
			}			
        }		
		
		return;
	}


}
