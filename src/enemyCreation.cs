/*
 * Fills each new terrain tile with scenery and enemies, except in boss mode or while the tutorial
 * is unfinished. Each spawn group is gated by a random roll, then draws a prefab from a weighted
 * table. getEnemiesSet fills the table with each type code repeated by its prefab's
 * randomAppearPoss and records the filled length in a field. selectEnemyType then samples that
 * length, so the two calls must run in that order. selectEnemyType also limits copters and buggies
 * through the on-screen flags, and getSoldierPlace narrows the horizontal spawn band when a side
 * is blocked.
 */
using UnityEngine;

public class enemyCreation : MonoBehaviour {

	/// <summary>
	/// Blocked sides narrow the spawn band; with both blocked, prefabs that pick a side become
	/// soldiers.
	/// </summary>
	public bool leftBlocked;
	public bool rightBlocked;
	
	public static enemyCreation Instance;

	/// <summary>
	/// Set by selectEnemyType when a copter or buggy is chosen; while set, later picks of that kind
	/// fall back to a soldier.
	/// </summary>
	public bool copterOnScreen;
	public bool buggyOnScreen;
	
	
	/// <summary>
	/// The filled length of the last table from getEnemiesSet, which selectEnemyType uses as its
	/// exclusive upper bound.
	/// </summary>
	int enemiesWeightCounter = 0;
	

	/// <summary>
	/// These are fields, so a set_type with no case reuses the previous range.
	/// </summary>
	int set_from = 0;
	int set_to = 0;
	
	
	void Start () {
		
	}
	
	public void generateEnemy(Vector3 positionOfNewTerrain)
	{
		if (game_init.bossMode)
			return;
		
		// During an unfinished tutorial nothing spawns, whether the game has started or the tank
		// is waiting to start.
		if (game_init.gameIsStarted && !game_init.tutorialCompleted)
			return;
        
        if (tank.Instance.readyToStart && !game_init.tutorialCompleted)
			return;
        
		// About a 30% chance of ten bushes in the variant for the level.
		if (checkGeneration(0.7f))
		{
			for (var i = 0; i < 10; i++)
			{				
				GameObject go = PrefabManager.Instance.bush;
				
				if (game_init.currentLevel == 2) {
					go = PrefabManager.Instance.winter_bush;
				}
				if (game_init.currentLevel == 3) {
					go = PrefabManager.Instance.sand_bush;
				}
				
				GameObject enemy = Instantiate (go, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), go.transform.rotation) as GameObject;
				// Bushes are parented to the last tile's pivot so they move with that terrain;
				// with no tile they are destroyed.
				if (enemy !=null && tank.Instance.lastTerrainTile != null)
				{
					terrainMovement tMovement = tank.Instance.lastTerrainTile.GetComponent<terrainMovement>();
					enemy.transform.parent = tMovement.pivot.transform;	
				}
				if (tank.Instance.lastTerrainTile == null)
					Destroy(enemy);
			}	
		}
		
		
		if (checkGeneration(0.7f))
		{
			// Scenery comes from set 10 × level. Level 2 gives set 20, codes 1020–1023, the winter
			// pieces.
			GameObject go = selectEnemyType (10 * game_init.currentLevel);
			Instantiate (go, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), go.transform.rotation);
		}
		
		
		
		// About a 90% chance of the main enemy group.
		if (checkGeneration(0.1f))
		{
			if (tank.Instance.sonicGeneratorEnabled)
			{
				// With the sonic generator, ten soldiers and ten bazookas spawn, and tank type 0
				// gets nothing more.
				for (var i = 0; i < 10; i++)
				{				
			    	Instantiate (PrefabManager.Instance.soldier, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), PrefabManager.Instance.soldier.transform.rotation);
					Instantiate (PrefabManager.Instance.bazooka, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), PrefabManager.Instance.soldier.transform.rotation);
				}
				if (tank.Instance.tankType == 0)
					return;
			}			
			
			// Level 1 draws from codes 4–10 plus the infantry codes 0–3.
			GameObject go = selectEnemyType (game_init.currentLevel);            
			Instantiate (go, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), go.transform.rotation);
			
			// Each extra soldier and bazooka has an independent 50% chance and uses the chosen
			// enemy's rotation.
			if (UnityEngine.Random.value > 0.5f)
			{
				Instantiate (PrefabManager.Instance.soldier, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), go.transform.rotation);
			}
			
			if (UnityEngine.Random.value > 0.5f)
			{
				Instantiate (PrefabManager.Instance.bazooka, serviceFunctions.getAbsoluteCoordinates(getSoldierPlace(positionOfNewTerrain)), go.transform.rotation);
			}
			
						
		}
		
	}

	Vector3 getSoldierPlace (Vector3 positionOfNewTerrain)
	{
		
		float xPos = 0.5f;
		// A horizontal fraction in 0.2–0.8, which getAbsoluteCoordinates later turns into a
		// position.
		xPos = UnityEngine.Random.value * 0.6f + 0.2f;
		
		// Left blocked gives 0.4–0.8, right blocked gives 0.2–0.6, and both blocked gives 0.4–0.6.
		if (leftBlocked == true && rightBlocked == false)
		{
			xPos = UnityEngine.Random.value * 0.4f + 0.4f;			
		}
		if (leftBlocked == false && rightBlocked == true)
		{
			xPos = UnityEngine.Random.value * 0.4f + 0.2f;
		}
		if (leftBlocked == true && rightBlocked == true)
		{
			xPos = UnityEngine.Random.value * 0.2f + 0.4f;
		}
		
		// The y value jitters ±0.01 around the tile height, with a fixed depth of -0.11.
		Vector3 resultingPlace = new Vector3(xPos, positionOfNewTerrain.y + UnityEngine.Random.Range(-0.01f,0.01f) , -0.11f);
		return resultingPlace;
		
	}
	
	//main objects
	
	public bool checkGeneration(float rnd_size)
	{
		 // Random.value lies in 0–1, so rnd_size 0.7 passes about 30% of the time and 0.1 about
		 // 90%.
		 if (UnityEngine.Random.value > rnd_size)
			 return true;
		return false;
	}

	public GameObject selectEnemyType (int set_type)
	{
		// This must run first because it sets enemiesWeightCounter. If every weight is zero,
		// Range(0,0) gives 0, and the zero-filled slot 0 maps to a soldier.
		int[] set = getEnemiesSet(set_type);
		// Picks 0..weight-1, so every filled slot of the table has the same chance.
		int index = UnityEngine.Random.Range(0, enemiesWeightCounter); 
		GameObject returnObject = getEnemyByType(set[index]);

		// Only one copter is allowed at a time; any extra copter becomes a soldier.
		if (returnObject == PrefabManager.Instance.copter_01 || returnObject == PrefabManager.Instance.copter_02) {
			if (enemyCreation.Instance.copterOnScreen) {
				returnObject = PrefabManager.Instance.soldier;
			}
		}			
		if (returnObject == PrefabManager.Instance.copter_01  || returnObject == PrefabManager.Instance.copter_02) {
			if (!enemyCreation.Instance.copterOnScreen) {
				enemyCreation.Instance.copterOnScreen = true;
			}
		}			
		
		// The buggy has the same one-at-a-time limit.
		if (returnObject == PrefabManager.Instance.buggy)
		{
			if (enemyCreation.Instance.buggyOnScreen)
				returnObject = PrefabManager.Instance.soldier;
		}
		if (returnObject == PrefabManager.Instance.buggy)
		{
			if (!enemyCreation.Instance.buggyOnScreen)
				enemyCreation.Instance.buggyOnScreen = true;
		}
		
		
		
		// With both sides blocked, selectSideOnInit is looked for on the root, or on the first
		// child when the root lacks main_parameters; finding it on either gives a soldier.
		if (leftBlocked && rightBlocked)
		{
			selectSideOnInit s1 = returnObject.GetComponent<selectSideOnInit>();
			selectSideOnInit s2 = null;
			
			bool noParameters = false;
			
			main_parameters m = returnObject.GetComponent<main_parameters>();
			if (m == null)
			{
				noParameters = true;
			}
			
			if (noParameters) {
				Transform container = returnObject.transform.GetChild (0);
				s2 = container.GetComponent<selectSideOnInit>();
			}
			
			if (s1 != null || s2 != null)
				returnObject = PrefabManager.Instance.soldier;
		}
		
		
		
		return returnObject;
	}
		

	void Awake () {
		Instance = this;
	}
	
	private int[] getEnemiesSet (int set_type)
	{
		
		// The summed weights of one set must fit in these 3000 slots.
		int[] result = new int[3000];
		int weightCounter = 0;
		
		// Ranges exclude set_to: set 1 is 4–10, set 2 is 10–14 and set 3 is 15–20, so code 10
		// belongs to both sets 1 and 2.
		if (set_type == 1)
		{
			set_from = 4;
			set_to = 11;
		}
		if (set_type == 2)
		{
			set_from = 10;
			set_to = 15;
		}
		if (set_type == 3)
		{
			set_from = 15;
			set_to = 21;
		}
		if (set_type == 10)
		{
			set_from = 1000;
			set_to = 1004;
		}
		if (set_type == 20)
		{
			set_from = 1020;
			set_to = 1024;
		}
		if (set_type == 30)
		{
			set_from = 1030;
			set_to = 1033;
		}
		
		// A type with weight w takes w slots. Soldier weight 3 and bazooka weight 1 give
		// [0,0,0,1], a length of 4 and a 75% chance of a soldier.
		for (int i = set_from; i < set_to; i++)
		{
			// The weight is fetched again on every pass of this loop condition.
			for (int j = 0; j < getPossibilityWeight(i); j++)
			{
				result[weightCounter] = i;
				weightCounter++;
			}
		}
		// Level sets also get infantry codes 0–3; scenery sets (10 and above) do not.
		if (set_type < 10)
		{
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < getPossibilityWeight(i); j++)
			{
				result[weightCounter] = i;
				weightCounter++;
			}
		}							
		}
		
		
		enemiesWeightCounter = weightCounter;
		return result;
	}
	
	private int getPossibilityWeight (int type)
	{
		GameObject go = getEnemyByType (type);
		
		bool noParameters = false;
		
		// Reads randomAppearPoss from the root, or from the first child when the root lacks
		// main_parameters.
		main_parameters m = go.GetComponent<main_parameters>();
		if (m == null)
		{
			noParameters = true;
		}
		
		if (noParameters) {
			Transform container = go.transform.GetChild (0);
			m = container.GetComponent<main_parameters>();
		}
		
		int result = m.randomAppearPoss;
		
		return result;
	}
	
	public static GameObject getEnemyByType (int type)
	{
		// Any code not listed below returns a soldier.
		GameObject goReturn = PrefabManager.Instance.soldier;
		
		if (type == 0) goReturn = PrefabManager.Instance.soldier;
		if (type == 1) goReturn = PrefabManager.Instance.bazooka;
		if (type == 2) goReturn = PrefabManager.Instance.wall;
		if (type == 3) goReturn = PrefabManager.Instance.land_mine;
		if (type == 4) goReturn = PrefabManager.Instance.bomber_gunner;
		if (type == 5) goReturn = PrefabManager.Instance.bradley;
		if (type == 6) goReturn = PrefabManager.Instance.missile_jeep;
		if (type == 7) goReturn = PrefabManager.Instance.spiker;
		if (type == 8) goReturn = PrefabManager.Instance.spike_dropper;
		if (type == 9) goReturn = PrefabManager.Instance.bomber;
		if (type == 10) goReturn = PrefabManager.Instance.enemy_jeep;
		if (type == 11) goReturn = PrefabManager.Instance.enemy_tank;
		if (type == 12) goReturn = PrefabManager.Instance.copter_01;
		if (type == 13) goReturn = PrefabManager.Instance.trike;
		if (type == 14) goReturn = PrefabManager.Instance.rocket_launcher;
		if (type == 15) goReturn = PrefabManager.Instance.copter_02;
		if (type == 16) goReturn = PrefabManager.Instance.buggy;
		if (type == 17) goReturn = PrefabManager.Instance.infantryGen;
		if (type == 18) goReturn = PrefabManager.Instance.slower;
		if (type == 19) goReturn = PrefabManager.Instance.planter;
		if (type == 20) goReturn = PrefabManager.Instance.bpla;
		
		
		if (type == 1000) goReturn = PrefabManager.Instance.bush;
		if (type == 1001) goReturn = PrefabManager.Instance.dirt;
		if (type == 1002) goReturn = PrefabManager.Instance.log;
		if (type == 1003) goReturn = PrefabManager.Instance.rocks;
		
		if (type == 1020) goReturn = PrefabManager.Instance.winter_bush;
		if (type == 1021) goReturn = PrefabManager.Instance.winter_dirt;
		if (type == 1022) goReturn = PrefabManager.Instance.winter_log;
		if (type == 1023) goReturn = PrefabManager.Instance.winter_rocks;
		
		if (type == 1030) goReturn = PrefabManager.Instance.sand_bush;
		if (type == 1031) goReturn = PrefabManager.Instance.sand_rocks;
		if (type == 1032) goReturn = PrefabManager.Instance.sand_dirt;
		
		return goReturn;
	}
	
	
	
}
