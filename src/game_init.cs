/*
 * Drives one game session from the object named root. Start loads saved state, builds the terrain
 * and the tank, and calls interface_controller.init_MM. startGame clears leftovers and begins
 * play, checkBoss and enterBossMode escalate to a boss fight, and mission_over and exitBossMode
 * end a run and save. Most state is static so other scripts can read it. Static methods reach the
 * instance fields (selectedTank, currentBossProgress, DATA, notFirstRun) by finding root and its
 * game_init component. saveData writes the same fields Start reads, so the two must stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_init:MonoBehaviour {
    public bool notFirstRun;
    public static bool gameIsStarted=false;
    public static int screenWidth=800;
    public static int screenHeight=1280;
    /// <summary>
    /// Initialized to 300, but Start sets it to 280 each time the scene starts.
    /// </summary>
    public static float mainSpeed=300;
	/// <summary>
	/// Y of the topmost terrain tile, computed in Start as half the screen height plus one tile
	/// height and reused by startGame to rebuild tiles.
	/// </summary>
	public static float upperBorder=0;
    /// <summary>
    /// Shared by every GUIDrawRect call and created lazily on first use.
    /// </summary>
    static Texture2D _staticRectTexture;
    static GUIStyle _staticRectStyle;
    /// <summary>
    /// A score carries over into the next run; Start and startGame clear it only when tankIsKilled
    /// is true.
    /// </summary>
    public static int score_int;
    public static int hi_score_int;

    /// <summary>
    /// 0 picks the jeep, 1 the bradley and 2 the pyro; any other value falls back to the jeep in
    /// create_Tank.
    /// </summary>
    public int selectedTank;
    /// <summary>
    /// Cycles 1, 2, 3 and back to 1 in exitBossMode, and selects both the terrain tile and the boss
    /// prefab.
    /// </summary>
    public static int currentLevel=1;
    public int currentBossProgress;
    public static bool bossMode=false;
    public static bool tankIsKilled=false;
    public static bool tutorialCompleted;
	public static bool pauseEnabled=false;
    /*
    tankTypes
    0 - jeep
    1 - bradley
    2 - pyro
    */
    public static int[] gameStatistics = new int[5];
    /// <summary>
    /// Indexed by currentLevel in checkBoss.
    /// </summary>
    public int[] maxBossProgress = new int[5];
    
    public static int tutorialStep=0; 
    public static float fireSoundPlayed;
    public static float fireSoundBurningPlayed;
    public static float explosionSound;
    public dataForSave DATA;
	public static string debugText;
    GUIStyle style;
	// Use this for initialization
	void Start () {    
        social.Instance.init();
        // When Load returns null, every field below keeps its default.
        DATA = saveLoad.Load();

        if (DATA != null) {
            hi_score_int = DATA.hi_score;

            currentBossProgress = DATA.boss_progress;
            currentLevel = DATA.currentLevel;
            interface_controller.Instance.lives = DATA.lives;
            notFirstRun = DATA.notFirstRun;
            
            interface_controller.Instance.soundOn = DATA.soundOn;
            interface_controller.Instance.musicOn = DATA.musicOn;
            interface_controller.Instance.gpgsOn = DATA.gpgsOn;
            interface_controller.Instance.language = DATA.language;

            tutorialCompleted = DATA.tutorialCompleted;
        }

		// A level of 0 becomes level 1.
		if (currentLevel==0) {
			currentLevel=1;
		}

        // Builds a four-slot lives array when none was loaded.
        if (interface_controller.Instance.lives == null) {
            interface_controller.Instance.lives = new int[4];
            interface_controller.Instance.lives[0] = 0;
            interface_controller.Instance.lives[1] = -1; //jeep
            interface_controller.Instance.lives[2] = 0; //bradley
            interface_controller.Instance.lives[3] = 0; //pyro
        }

        // The jeep slot is forced to -1 on every start, even over a saved value.
        interface_controller.Instance.lives[1] = -1;
        // Must run before the tiles are built, because it replaces TerrainPrefab for the current
        // level; levels other than 1 to 3 keep the prefab already assigned.
        selectTerrain();

        Vector3 tileSize = serviceFunctions.getPixelSize(PrefabManager.Instance.TerrainPrefab);

        // Tiles stack downward one tile height apart from upperBorder. With screenHeight 1280 and
        // a tile scale.y of 400, upperBorder is 640 + 400 = 1040, and the five tiles sit at y
        // 1040, 640, 240, -160 and -560.
        upperBorder = screenHeight / 2 + PrefabManager.Instance.TerrainPrefab.transform.localScale.y;

        GameObject tile = null;
        // The first set, at z 0.04, is frozen (terrainMovement disabled) and tagged with
        // removeThisObjectOnStartGame, so startGame destroys it and spawns a fresh frozen set.
        for (int i = 0; i < 5; i++) {
            tile = Instantiate(PrefabManager.Instance.TerrainPrefab, new Vector3(0, upperBorder - i * PrefabManager.Instance.TerrainPrefab.transform.localScale.y, 0.04f),
                              PrefabManager.Instance.TerrainPrefab.transform.rotation) as GameObject;
            tile.GetComponent<terrainMovement>().enabled = false;
            tile.AddComponent("removeThisObjectOnStartGame");
        }

        // The second set, at z 0.01, keeps its movement. The last one created (i = 4, the lowest)
        // stays in tile and becomes tank.lastTerrainTile.
        for (int i = 0; i < 5; i++) {
            tile = Instantiate(PrefabManager.Instance.TerrainPrefab, new Vector3(0, upperBorder - i * PrefabManager.Instance.TerrainPrefab.transform.localScale.y, 0.01f),
                               PrefabManager.Instance.TerrainPrefab.transform.rotation) as GameObject;
        }
      
        GUI.backgroundColor = Color.black;
            mainSpeed = 280;
      
        if (tankIsKilled) {
            score_int=0;
        }

        interface_controller.Instance.updateScore();
        interface_controller.Instance.setBossProgressBar();
      
        // create_Tank finds this component through the object named root, so this object must
        // carry that name.
        create_Tank();

        tank.Instance.lastTerrainTile = tile;

        // GameObject.Find only returns active objects, so txt_loading must still be active at this
        // point.
        GameObject.Find("txt_loading").SetActive(false);
        interface_controller.Instance.init_MM();
    }


    /// <summary>
    /// On the first run, authentication is attempted regardless of gpgsOn and notFirstRun is set.
    /// Later runs authenticate only when gpgsOn is true. The new notFirstRun value reaches disk
    /// only through saveData.
    /// </summary>
    public void checkGPGSAuth() {
        if (notFirstRun && interface_controller.Instance.gpgsOn) {
            social.Instance.auth();
        }
        if (!notFirstRun) {
            notFirstRun = true;
            social.Instance.auth();
        }
        
        if (interface_controller.Instance.turorialText != null) {
            Destroy (interface_controller.Instance.turorialText);
        }
    }

    void selectTerrain() {
        if (currentLevel == 1) {
            PrefabManager.Instance.TerrainPrefab = (GameObject)Resources.Load("prf_ground_tile_grass");
        }
        if (currentLevel == 2) {
            PrefabManager.Instance.TerrainPrefab = (GameObject)Resources.Load("prf_ground_tile_snow");
        }
        if (currentLevel == 3) {
            PrefabManager.Instance.TerrainPrefab = (GameObject)Resources.Load("prf_ground_tile_sand");
        }
    }

    /// <summary>
    /// Being static, it reaches selectedTank through the root object. Destroy is deferred to the
    /// end of the frame, so the old tank briefly coexists with the new one. The new tank is read
    /// back through tank.Instance right after Instantiate, so that instance must be set during
    /// instantiation. The huge hp keeps the tank alive before play, and startGame lowers it to 3.
    /// </summary>
    public static void create_Tank(){  
        GameObject root = GameObject.Find("root");
        game_init gi = root.GetComponent<game_init>();
      
        if (tank.Instance!=null) {
            Destroy(tank.Instance.gameObject);
        }
        
        GameObject tankPrefab=PrefabManager.Instance.JeepPrefab;
        if (gi.selectedTank==1) {
            tankPrefab=PrefabManager.Instance.bradleyPrefab;
        }
        if (gi.selectedTank==2) {
            tankPrefab=PrefabManager.Instance.pyroPrefab;
        }
        Instantiate(	tankPrefab, 
                    serviceFunctions.getAbsoluteCoordinates(0.7f,-0.15f,-0.2f), 
                    tankPrefab.transform.rotation);

        tank.Instance.tankType=gi.selectedTank;
        
        tank.Instance.hp=900000000;
    }

    /// <summary>
    /// Must be called from OnGUI. One 1x1 texture is shared and recolored on each call, and Apply
    /// uploads the new pixel, so each rectangle gets its color at draw time without allocating a
    /// texture.
    /// </summary>
    public static void GUIDrawRect(Rect position, Color color)
    {
        if( _staticRectTexture == null )
        {
            _staticRectTexture = new Texture2D( 1, 1 );
        }
        
        if( _staticRectStyle == null )
        {
            _staticRectStyle = new GUIStyle();
        }
        
        _staticRectTexture.SetPixel( 0, 0, color );
        _staticRectTexture.Apply();
        
        _staticRectStyle.normal.background = _staticRectTexture;
        GUI.Box( position, GUIContent.none, _staticRectStyle );
    }
    
    /// <summary>
    /// Clears leftovers from the menu or a previous run, rebuilds the frozen terrain set, and
    /// resets the tank, enemy spawning and statistics. Objects with main_parameters, bullet, rocket
    /// or tireMarksMoving are moved to one fixed point from getAbsoluteCoordinates(0.3, -0.5, -0.2)
    /// rather than destroyed. A main_parameters object with a parent also has that parent
    /// destroyed.
    /// </summary>
    public static void startGame(){
		pauseEnabled=false;
        if (tankIsKilled) {
            score_int=0;
        }
        tankIsKilled=false;

        GameObject[] go = FindObjectsOfType( typeof( GameObject ) ) as GameObject[];
        foreach( GameObject g in go ){
            main_parameters mp=g.GetComponent<main_parameters>();
            if (mp!=null) {
                g.transform.position=serviceFunctions.getAbsoluteCoordinates(0.3f,-0.5f,-0.2f);
                if (g.transform.parent!=null) {
                    Destroy(g.transform.parent.gameObject);
                }
            }
            bullet b=g.GetComponent<bullet>();
            if (b!=null) {
                g.transform.position=serviceFunctions.getAbsoluteCoordinates(0.3f,-0.5f,-0.2f);
            }
            rocket r=g.GetComponent<rocket>();
            if (r!=null) {
                g.transform.position=serviceFunctions.getAbsoluteCoordinates(0.3f,-0.5f,-0.2f);
            }

            tireMarksMoving tmm=g.GetComponent<tireMarksMoving>();
            if (tmm!=null) {
                g.transform.position=serviceFunctions.getAbsoluteCoordinates(0.3f,-0.5f,-0.2f);
            }

            // Destroys the frozen tiles made by Start or by the previous startGame.
            removeThisObjectOnStartGame r1=g.GetComponent<removeThisObjectOnStartGame>();
            if (r1!=null) {
              
                GameObject.DestroyObject(g);
            }
            Resources.UnloadUnusedAssets();
            tank.Instance.readyToStart=true;

            if (interface_controller.Instance.turorialText != null) {
                Destroy (interface_controller.Instance.turorialText);
            }
        }
        interface_controller.Instance.pauseButton.SetActive(true);
        GameObject tile=null;
        // Uses the same layout as Start, so a fresh frozen set covers the screen again.
        for (int i = 0; i < 5; i++) {
            tile = Instantiate(PrefabManager.Instance.TerrainPrefab, new Vector3(0, upperBorder-i*PrefabManager.Instance.TerrainPrefab.transform.localScale.y, 0.04f),
                               PrefabManager.Instance.TerrainPrefab.transform.rotation) as GameObject;
            tile.GetComponent<terrainMovement>().enabled = false;
            tile.AddComponent("removeThisObjectOnStartGame");
        }

        bossMode=false;
        // Replaces the very large pre-play hp with the playing value of 3.
        tank.Instance.hp=3;
        tank.Instance.moveLeft();
        enemyCreation.Instance.leftBlocked = false;
        enemyCreation.Instance.rightBlocked = false;
        
        enemyCreation.Instance.copterOnScreen = false;
        enemyCreation.Instance.buggyOnScreen = false;

        interface_controller.Instance.updateScore();
        
		for (int i = 0; i < 5; i++) {
			gameStatistics[i]=0;
		}

        tank.Instance.checkSpecial(0);
    }

    

    /// <summary>
    /// Ends a run, either after a death or from exitBossMode. In boss mode, progress is cut by 50
    /// and clamped at 0, so 30 becomes 0 and 120 becomes 70. Data is saved before gameIsStarted is
    /// cleared. The switch to statistics runs one second later through Invoke, which uses scaled
    /// time.
    /// </summary>
    public static void mission_over(){
        interface_controller.Instance.interfMM.transform.SetParent(interface_controller.Instance.canvasObj.transform);
        GameObject root = GameObject.Find("root");
        game_init gi = root.GetComponent<game_init>();

        if (bossMode) {
            gi.currentBossProgress-=50;
            if (gi.currentBossProgress<0) {
                gi.currentBossProgress=0;
            }
            interface_controller.Instance.setBossProgressBar();

            Animator anim = interface_controller.Instance.boss_progress_blink.GetComponent<Animator>();
            anim.SetBool("blinking", false);
        }

        saveData();
        
        gameIsStarted=false;

        interface_controller.Instance.setMissionOverText();        
        interface_controller.Instance.Invoke("from_game_to_statistics",1f);

        if (interface_controller.Instance.gpgsOn) {
            social.Instance.postScoreToRating(score_int);
        }
        interface_controller.Instance.musicIngame.Stop();
        interface_controller.Instance.musicBoss.Stop();
    }

    /// <summary>
    /// Copies every persisted field into DATA, creating it when nothing was loaded, and writes it
    /// out. It mirrors the reads in Start, so a field added on one side needs the other. lives is
    /// assigned by reference, so DATA shares the live array.
    /// </summary>
    public static void saveData() {
        GameObject root = GameObject.Find("root");
        game_init gi = root.GetComponent<game_init>();
        
        if (gi.DATA == null) {
            gi.DATA = new dataForSave();
        }
        gi.DATA.lives = interface_controller.Instance.lives;
        gi.DATA.hi_score = hi_score_int;
        gi.DATA.boss_progress = gi.currentBossProgress;
        gi.DATA.currentLevel = currentLevel;
        
        gi.DATA.soundOn = interface_controller.Instance.soundOn;
        gi.DATA.musicOn = interface_controller.Instance.musicOn;
        gi.DATA.gpgsOn = interface_controller.Instance.gpgsOn;
        
        gi.DATA.notFirstRun = gi.notFirstRun;
        
        gi.DATA.tutorialCompleted=tutorialCompleted;

        gi.DATA.language = interface_controller.Instance.language;
        
        
        saveLoad.Save(gi.DATA);
    }
    
    /// <summary>
    /// Ignored during boss mode, and points may be negative. Progress is clamped at 0 below and at
    /// maxBossProgress[currentLevel] above, where it triggers the boss. With a maximum of 100,
    /// progress 90 plus 15 gives 105, which is clamped to 100 and enters boss mode. Progress 10
    /// minus 25 gives 0.
    /// </summary>
    public void checkBoss(int addSpecialPoints){
        if (bossMode) return;

        currentBossProgress+=addSpecialPoints;
        if (currentBossProgress<0) {
            currentBossProgress=0;
        }
        if (currentBossProgress>=maxBossProgress[currentLevel]) {
            currentBossProgress=maxBossProgress[currentLevel];
            enterBossMode();
        }
        interface_controller.Instance.setBossProgressBar();
    }

    /// <summary>
    /// The boss track always starts at volume 0, and changeMusicBoss is called only when music is
    /// on, so with music off the track plays silently. Level 2 spawns boss_02, level 3 spawns
    /// boss_03, and any other level spawns boss_01.
    /// </summary>
    public static void enterBossMode() {
        interface_controller.Instance.musicBoss.Play();
        interface_controller.Instance.musicBoss.volume = 0;

        if (interface_controller.Instance.musicOn) {
            interface_controller.Instance.changeMusicBoss();
        }

        bossMode=true;

        Animator anim = interface_controller.Instance.boss_progress_blink.GetComponent<Animator>();
        anim.SetBool("blinking", true);

        GameObject boss = PrefabManager.Instance.boss_01;
        if (currentLevel == 2) {
            boss = PrefabManager.Instance.boss_02;
        }
        if (currentLevel == 3) {
            boss = PrefabManager.Instance.boss_03;
        }

        Instantiate(	boss, 
                    serviceFunctions.getAbsoluteCoordinates(0.5f,1.2f,-0.15f), 
                    boss.transform.rotation);
    }
    
    
    /// <summary>
    /// Closes a won boss fight. It clears progress, advances the level (3 wraps to 1), makes the
    /// tank near-invulnerable, and sends it toward (-180, 1000) from its current position starting
    /// now, then runs mission_over. selectTerrain comes last, so the next startGame builds tiles
    /// for the new level.
    /// </summary>
    public void exitBossMode(){
        Animator anim = interface_controller.Instance.boss_progress_blink.GetComponent<Animator>();
        anim.SetBool("blinking", false);

                
        currentBossProgress=0;
        interface_controller.Instance.setBossProgressBar();

        currentLevel++;
        if (currentLevel>3) {
            currentLevel=1;
        }
        
        tank.Instance.hp=900000000;
        tank.Instance.movingTarget=new Vector3(-180,1000,-0.2f);
        tank.Instance.isMoving=true;
        tank.Instance.startPosition=tank.Instance.transform.position;
        tank.Instance.movementTimeStart=Time.time;
        
        // boss.removeObject has already cleared bossMode, so mission_over applies no progress
        // penalty.
        mission_over();
        
        if (interface_controller.Instance.soundOn) {
            // Exceptions from playing the sound are swallowed, so the completion screen still
            // shows.
            try {
                 interface_controller.Instance.missionCompleted.Play(); 
            } catch {
            }
        }
        interface_controller.Instance.setMissionCompleted();

        selectTerrain();
    }
    
    /// <summary>
    /// Toggles pause. The pause sound plays before the toggle, so it sounds both ways. At timeScale
    /// 0 the game freezes and Invoke delays stop advancing. Pausing mutes both tracks. Resuming
    /// restores volume 0.25 only on the track that matches bossMode, and only when music is on.
    /// </summary>
    public static void setPause(){
        if (interface_controller.Instance.soundOn) {
            try {
                interface_controller.Instance.pauseSound.Play();
            } catch {
            }
        }

        if (!pauseEnabled) {
            interface_controller.Instance.musicBoss.volume=0;
            interface_controller.Instance.musicIngame.volume=0;
            pauseEnabled=true;
            Time.timeScale = 0;

            interface_controller.Instance.pauseDark.SetActive(true);

            interface_controller.Instance.updateLocalization();
            return;
        }        
        if (pauseEnabled) {
            
            if (interface_controller.Instance.musicOn) {
            if (bossMode) {
                interface_controller.Instance.musicBoss.volume=0.25f;
            }
            if (!bossMode) {
                interface_controller.Instance.musicIngame.volume=0.25f;
            }
        }
            pauseEnabled=false;
            interface_controller.Instance.pauseDark.SetActive(false);
             Time.timeScale = 1;
            return;
        }
    }
}
