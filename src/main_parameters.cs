/*
 * Holds health and destruction state for enemies and scenery. Start adds a radar marker child
 * while a game runs. OnTriggerEnter handles contact kills and player bullet hits, and it passes
 * deaths on by sending death_sequence to whatever component answers that message. The public
 * objectExplosion spawns effects, knocks the object aside and adds score. For large explosions it
 * then hands off to removeObject, which clears enemyCreation flags and deletes the object.
 */
using UnityEngine;

public class main_parameters : MonoBehaviour 
{
	public int hp = 10;//Õí ò  э  п шeтpэß х  яэeo  и
	public bool bulletTarget = true; //targetpaaye oo= tank

	public bool isCannonTarget = false;

	public bool isDestroyed = false;
	
	public bool destroyTankOnCollision = false;
	public bool destroyedOnTankOnCollision = false;

	public bool smallExplosion = false;
	
	public int type = 0;//getCopterPositionType //1:boss
	public int randomAppearPoss = 0;
	
	public bool invisible = false;
	public float customDepth = 0.0f;
	
	public int scoreCount = 0;
	
	//функции
	void Start () 
	{
			
		
		// A customDepth of 0 keeps the prefab's own z.
		if(customDepth != 0)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, customDepth);
		}
		
		//radar mark
		if(type < 1000 && game_init.gameIsStarted)
		{
			
			// Only objects with type below 1000 get a marker, and it is parented so it moves with
			// them.
			GameObject obj = Instantiate(PrefabManager.Instance.radar_mark, transform.position, Quaternion.Euler(0,0,0)) as GameObject;
			obj.transform.parent = transform;
			
			// The marker animation changes only for tank type 0: any type above 1 gets 1, and
			// types 8, 9, 12, 14 and 15 are then raised to 2. For example, type 5 gives 1, type 12
			// gives 2 and type 1 leaves the default.
			if(tank.Instance.tankType == 0 && type > 1)
			{
				Animator anim = obj.GetComponent<Animator>();
				
				if(type > 1)
				{
					anim.SetInteger("type", 1);	
				}
				
				
				if(type == 9 || type == 8 || type == 12 || type == 15 || type == 14)
				{
					anim.SetInteger("type", 2);	
				}
			}
		}
	}//end func
	
	public const int MACHINE_GUN_TARGET = 0;//пулемет
	public const int CANNON_TARGET = 1;//пушка
	
	public const int SOLDIER = 0;
	public const int BAZOOKA = 1;
	public const int WALL = 2;
	
	/// <summary>
	/// Each check runs independently, so one contact can trigger several of them; only the bullet
	/// part at the end changes hp.
	/// </summary>
	void OnTriggerEnter(Collider other)  //makin` dmg!
	{
		if(destroyedOnTankOnCollision)
		{
			tank t = other.gameObject.GetComponent<tank>();
			if(t != null)
			{
				gameObject.SendMessage("death_sequence");
			}
		}//end if
		
		//tank hits the boss
		if(other.GetComponent("boss"))
		{
			gameObject.SendMessage("death_sequence");
		}
		//end if
		
		//if tank is cannon ---
		if(isCannonTarget && other.GetComponent("bush_behavior"))
		{
			other.gameObject.SendMessage("death_sequence");
		}//end if
		
		if(isCannonTarget && other.GetComponent("destroyMeOnFriendlyImpact"))
		{
			other.gameObject.SendMessage("death_sequence");
		}//end if
		
		
		if(other.GetComponent("bush_behavior"))
		{
			// A bush below y -620 is removed outright instead of getting death_sequence.
			if(other.transform.position.y < -620.0f)
			{
				DestroyObject(other.gameObject);		
			}
		}//end if
		
		bullet bul = other.gameObject.GetComponent<bullet>();
		
		
		
		// Non-bullets and enemy bullets stop here; each remaining hit costs exactly one hp.
		if(bul == null)
		{
			return;	
		}
		
		if(bul.enemyBullet)
		{
			return;	
		}
		
		hp--;
		// Only types below 2 earn scoreCount per hit, and objectExplosion adds scoreCount once
		// more. For example, hp 3 and scoreCount 10 give 30 from hits plus 10 there.
		if(type < 2)
		{
			game_init.score_int +=	scoreCount;
			interface_controller.Instance.updateScore();
		}
		
		tank.Instance.checkSpecial(1);
		
		if(hp < 1)
		{
			gameObject.SendMessage("death_sequence");
		}//end if
		
	}//end function
	
	public void objectExplosion()
	{
		// The two sizes clean up differently: large explosions remove the object after 0.2 s
		// through removeObject, while small ones destroy it at once and skip removeObject's flag
		// resets and parent deletion.
		if(!smallExplosion)
		{
			Instantiate(PrefabManager.Instance.cannon_explosion, 
					new Vector3(transform.position.x, transform.position.y, -0.28f), 
					PrefabManager.Instance.cannon_explosion.transform.rotation);
			
			Instantiate(PrefabManager.Instance.cannon_explosion_decal, 
					new Vector3(transform.position.x, transform.position.y, -0.1f), 
					transform.rotation);
		
		
			Invoke("removeObject", 0.2f);
		
		}//end if
		
		if(smallExplosion)
		{
			Instantiate(PrefabManager.Instance.small_explosion, 
					new Vector3(transform.position.x, transform.position.y, -0.2f), 
					PrefabManager.Instance.small_explosion.transform.rotation);
			
			
			Instantiate(PrefabManager.Instance.explosion_decal_small, 
					new Vector3(transform.position.x, transform.position.y, -0.1f), 
					transform.rotation);
			
			// Destroy takes effect after the current frame, so the rest of this method still runs.
			Destroy(gameObject);
		}
		
		Animator anim = gameObject.GetComponent<Animator>();
		if(anim != null)
		{
			anim.speed = 0.0f;	
		}//end if
		

		
		// Tilts the object by a random -5 to +5 degrees and drops it 5 units; any parent is tilted
		// -2.5 to +2.5 degrees and dropped 15 units.
		transform.rotation = Quaternion.Euler(0,0,transform.rotation.eulerAngles.z + (Random.value*10.0f-5.0f));//ðàíäîì-âðàùåíèå enemy
		transform.position = new Vector3(transform.position.x, transform.position.y - 5.0f, transform.position.z);
		
		
		if(transform.parent != null)
		{
			transform.parent.transform.rotation = Quaternion.Euler(0,0,transform.parent.transform.rotation.eulerAngles.z + (Random.value*5.0f-2.5f));//random-rotate parent
			transform.parent.transform.position = new Vector3(transform.parent.transform.position.x, 
					transform.parent.transform.position.y - 15.0f, 
					transform.parent.transform.position.z);
		}
		isDestroyed = true;
		
		if(game_init.gameIsStarted)
		{
			game_init.score_int +=	scoreCount;
			interface_controller.Instance.updateScore();
			game_init.gameStatistics[2]++;
			
			// Passes the current hp, whereas the bullet-hit path passes a fixed 1.
			tank.Instance.checkSpecial(hp);
		}
	}//end func
	
    void removeObject()
    {
		// Types 12 and 15 reset copterOnScreen and type 16 resets buggyOnScreen in enemyCreation.
		if(type == 12 || type == 15)
		{
			enemyCreation.Instance.copterOnScreen = false;
		}
		
		if(type == 16)
		{
			enemyCreation.Instance.buggyOnScreen = false;
		}
		
		selectSideOnInit js = gameObject.GetComponent<selectSideOnInit>();
		// Releases whichever side selectSideOnInit reserved in its Start.
		if(js != null && js.blocksSide)
		{
			if(js.onLeftSide)
			{
				enemyCreation.Instance.leftBlocked = false;
			}
			
			if(!js.onLeftSide)
			{
				enemyCreation.Instance.rightBlocked = false;
			}
		}
		
		// Destroying the parent also removes this child; the second Destroy covers an object with
		// no parent.
		if(transform.parent != null)
		{
			Destroy(transform.parent.gameObject);		
		}
        Destroy(gameObject);
       
    }//end func
}//end class
