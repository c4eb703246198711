/*
 * Maps an achievement ID to a bonus score. Awake stores the most recently awoken instance in
 * Instance, and getScoreByID compares the ID against a fixed list, returning 0 for any ID not
 * listed.
 */
using UnityEngine;

public class score_base : MonoBehaviour 
{
	//ïåðåìåííûå
	public static score_base Instance;
	
	//ôóíêöèè
	void Start () 
	{
		
		
	}//end func
	
	void Awake()
    {
        Instance = this;
    }
	
	/// <summary>
	/// Matching is exact, case-sensitive string equality, and a null ID matches nothing and returns
	/// 0. No ID is listed twice, so at most one assignment runs.
	/// </summary>
	public int getScoreByID(string ID)
	{
		int score = 0;
		
		if(ID == "ach_smashed")
		{
			score = 200;
		}//end if
		
		if(ID == "ach_rocket_shot")
		{
			// This is the ID rocket passes to interface_controller.achievement when it is shot
			// down.
			score = 100;
		}//end if
		
		//------ boss battles 
		if(ID == "ach_boss_0_1")
		{
			// IDs whose middle digit is 0 give 15000 and those with 1 or 2 give 10000, whatever
			// the last digit.
			score = 15000;
		}
		if(ID == "ach_boss_1_1")
		{
			score = 10000;
		}
		if(ID == "ach_boss_2_1")
		{
			score = 10000;
		}
		if(ID == "ach_boss_0_2")
		{
			score = 15000;
		}
		if(ID == "ach_boss_1_2")
		{
			score = 10000;
		}
		if(ID == "ach_boss_2_2")
		{
			score = 10000;
		}
		if(ID == "ach_boss_0_3")
		{
			score = 15000;
		}
		if(ID == "ach_boss_1_3")
		{
			score = 10000;
		}
		if(ID == "ach_boss_2_3")
		{
			score = 10000;
		}
		
		if(ID == "ach_death_from_fire")
		{
			score = 300;
		}
		if(ID == "ach_death_from_fireAndBullet")
		{
			score = 200;
		}
		if(ID == "ach_death_from_fireAndExplosion")
		{
			score = 300;
		}
		if(ID == "ach_smashedAndFire")
		{
			score = 500;
		}
		
		if(ID == "ach_driver_good")
		{
			score = 500;
		}
		if(ID == "ach_driver_great")
		{
			score = 1000;
		}
		if(ID == "ach_driver_master")
		{
			score = 2000;
		}
		
		if(ID == "ach_death_from_explosion")
		{
			score = 100;
		}
		
		if(ID == "ach_killed_by_log")
		{
			score = 500;
		}
		
		
		return score;
	}//end func
}//end class
