/*
 * Drives the player's vehicle: lane switches between two side positions, a short vertical recoil
 * when the cannon fires, damage from trigger hits, death, and a special-ability meter. A lane
 * switch is a two-leg state machine in Update: moveLeft or moveRight calls startMove and aims at a
 * far side point with a tilt, and on arrival a second, slower leg eases it to a screen-relative
 * point and upright rotation; only then does isMoving clear. Hits go through OnTriggerEnter into
 * hp, checkHPShow and objectExplosion, which stops world scrolling and schedules removeObject.
 * checkSpecial fills the static special counter up to specialMax, and checkSpecialActivation
 * spends it on a tankType-specific effect that Invoke timers later switch off.
 */
using UnityEngine;

public class tank : MonoBehaviour {
    /// <summary>
    /// Set in Awake; other components reach the tank through this reference.
    /// </summary>
    public static tank Instance = null;
    /// <summary>
    /// moveDirection starts at 0, which is neither value, so the first move in either direction
    /// passes the same-direction guard.
    /// </summary>
    public const int LEFT = 1, RIGHT = 2;
    public int moveDirection;
    public bool isMoving;

    /// <summary>
    /// Target of the current leg; startPosition is where that leg began, and both feed the progress
    /// curve in Update.
    /// </summary>
    public Vector3 movingTarget;
    public float movementTimeStart;
    public Vector3 startPosition;
    /// <summary>
    /// Used as the Lerp factor for rotation only on the return leg; it grows per frame, not per
    /// second.
    /// </summary>
    public float movementStep;
    /// <summary>
    /// Despite the name, this holds a 0..1 progress curve that peaks mid-leg, not an angle.
    /// </summary>
    public float rotationAngle;

    /// <summary>
    /// True during the first leg toward the side point, false during the return leg; it selects
    /// which arrival branch runs.
    /// </summary>
    public bool alignmentAfterMovement;


    public GameObject[] hp_icon;
    /// <summary>
    /// Ordinary hits remove 1, lethal ones remove 100, so any value below 1 ends the run.
    /// </summary>
    public int hp;

    public int tankType;
    public int movementSpeed = 10;
    public float realSpeed = 10;
    public Quaternion rotationFrom = Quaternion.Euler(0, 0, 0);
    public Quaternion rotationTo = Quaternion.Euler(0, 0, 0);
    public float rotationSpeed = 0.001f;

    /// <summary>
    /// Static, so the meter is shared across instances rather than owned by one tank.
    /// </summary>
    public static int special;
    public int specialMax = 30;

    //tank 1 view
    public bool sonicGeneratorEnabled;

    public bool isSlowed;
    public GameObject slowSign;

    //tank 3 view
    public GameObject napalm;
    public bool napalmEnabled;

    void Start() {
        // isDeath is static, so a new tank must clear it or an earlier death would keep blocking
        // Update and objectExplosion.
        isDeath = false;


        // Only tankType 0 drives specialFx, so the lookup is skipped for other types.
        if (tankType == 0)
            specialFx = GameObject.Find("panic_generator");
        slowSign.SetActive(false);
        invulnerable = false;
    }
    /// <summary>
    /// When set, finishing the return leg starts the game.
    /// </summary>
    public bool readyToStart;
    /// <summary>
    /// Assigned by terrainMovement each time it spawns a replacement tile.
    /// </summary>
    public GameObject lastTerrainTile;
    void Update() {

        if (isDeath) return;
        if (isMoving) {
            // Progress p is distance covered over leg length, and the value is 1 - |1 - 2p|. For a
            // 100-unit leg: 25 covered gives 0.5, 50 gives 1, 75 gives 0.5 again, so it is 0 at
            // both ends and 1 at the midpoint.
            rotationAngle = 1 - Mathf.Abs(1 - (Vector3.Distance(startPosition, movingTarget) - Vector3.Distance(transform.position, movingTarget)) / Vector3.Distance(startPosition, movingTarget) * 2);

            // Past the midpoint of the first leg the start rotation swaps to a 10-degree tilt
            // opposite the -35 or 35 target, so as sin(rotationAngle) falls back to 0 on arrival
            // the tank counter-swings instead of returning to its old angle.
            if (rotationAngle > 0.9 & moveDirection == LEFT & alignmentAfterMovement) {
                rotationFrom = Quaternion.Euler(0, 0, 10);
            }
            if (rotationAngle > 0.9 & moveDirection == RIGHT & alignmentAfterMovement) {
                rotationFrom = Quaternion.Euler(0, 0, -10);
            }

            // Speed rises with the curve: on the first leg base 200 peaks at 450 mid-way; on the
            // return leg base 30 peaks at 280.
            realSpeed = movementSpeed + rotationAngle * 250;

            float step = realSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, movingTarget, step);

            // Lerp clamps its factor at 1; with rotationSpeed 0.05 on the return leg this adds 0.1
            // per frame, so rotation reaches rotationTo after about 10 frames.
            movementStep += rotationSpeed * 2;
            if (alignmentAfterMovement == true)
                transform.rotation = Quaternion.Lerp(rotationFrom, rotationTo, Mathf.Sin(rotationAngle));
            if (alignmentAfterMovement == false)
                transform.rotation = Quaternion.Lerp(rotationFrom, rotationTo, movementStep);


            // Within 3 units the position snaps exactly onto the target so later distance checks
            // start from a known point.
            if (Vector3.Distance(transform.position, movingTarget) < 3) {
                transform.position = movingTarget;
                // Return leg finished: movement ends, the tank is set upright, and checkSpecial(0)
                // refreshes the meter and boss check without adding points.
                if (!alignmentAfterMovement) {
                    isMoving = false;
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    checkSpecial(0);
                    // The first completed return leg with readyToStart set starts the game and
                    // moves interfMM under disabledObj; objectExplosion moves it back under
                    // canvasObj.
                    if (!game_init.gameIsStarted & readyToStart) {
                        interface_controller.Instance.interfMM.transform.parent = interface_controller.Instance.disabledObj.transform;
                        game_init.gameIsStarted = true;
                        readyToStart = false;

                    }
                    // Checks run from step 2 down to 0, so if startTutorial raises tutorialStep,
                    // one arrival cannot trigger a second stage in the same pass.
                    if (!game_init.tutorialCompleted) {
                        if (game_init.tutorialStep == 2) {
                            interface_controller.Instance.startTutorial(2);
                        }
                        if (game_init.tutorialStep == 1) {
                            interface_controller.Instance.startTutorial(1);
                        }
                        if (game_init.tutorialStep == 0) {
                            interface_controller.Instance.startTutorial(0);

                        }
                    }

                }

                // First leg finished: set up the return leg. This block must stay after the one
                // above, since it clears alignmentAfterMovement and the return leg would otherwise
                // end in the same frame it was set up.
                if (alignmentAfterMovement == true) {
                    movementStep = 0;
                    movementSpeed = 30;
                    rotationSpeed = 0.05f;

                    // Left returns to the point from getAbsoluteCoordinates with 0.3, right to the
                    // one with 0.7.
                    if (moveDirection == LEFT)
                        movingTarget = serviceFunctions.getAbsoluteCoordinates(0.3f, 0.15f, -0.2f);


                    if (moveDirection == RIGHT)
                        movingTarget = serviceFunctions.getAbsoluteCoordinates(0.7f, 0.15f, -0.2f);


                    if (moveDirection == RIGHT) rotationTo = Quaternion.Euler(0, 0, 0);
                    if (moveDirection == LEFT) rotationTo = Quaternion.Euler(0, 0, 0);
                    // Captured after the snap, so the progress curve of the return leg is measured
                    // from the first leg's end point.
                    startPosition = Instance.transform.position;
                    rotationFrom = Instance.transform.rotation;
                    alignmentAfterMovement = false;

                }


            }

        }

        // Recoil runs in two phases on y only: rebound moves up to the target set in shotRebound,
        // then rebound_back targets 20 units below and moves back down. rebound_back is tested
        // first so the phase set at the end of this block is not cleared in the same frame.
        if (rebound | rebound_back) {
            float step = reboundSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, rebound_movingTarget.y, transform.position.z), step);
            if (Vector3.Distance(transform.position, new Vector3(transform.position.x, rebound_movingTarget.y, transform.position.z)) < 1) {
                if (rebound_back == true) {
                    rebound_back = false;
                }
                if (rebound == true) {
                    rebound_movingTarget = new Vector3(transform.position.x, transform.position.y - 20, transform.position.z);
                    rebound = false;
                    rebound_back = true;
                }
            }
        }

    }
    public float reboundSpeed = 60;
    public bool rebound, rebound_back;
    public void shotRebound() {
        // No recoil while switching lanes or already recoiling, so the two motions never fight
        // over the position.
        if (isMoving | rebound | rebound_back) return;
        rebound = true;
        initial_pos = transform.position;
        rebound_movingTarget = new Vector3(transform.position.x, transform.position.y + 20, transform.position.z);
    }
    public Vector3 rebound_movingTarget;
    public static bool isDeath;

    /// <summary>
    /// Ignored while slowed or already heading left. The target is a fixed point at x -180 with a
    /// -35 degree tilt.
    /// </summary>
    public void moveLeft() {
        if (isSlowed) return;
        if (moveDirection == LEFT) return;
        // startMove reads the current transform, so calling it before the target changes is safe.
        startMove();
        moveDirection = LEFT;
        movingTarget = new Vector3(-180, 450, -0.2f);
        rotationTo = Quaternion.Euler(0, 0, -35);
        // Dropping any pending alignTank leaves only one fallback snap, 3 seconds after the latest
        // press.
        CancelInvoke("alignTank");
        Invoke("alignTank", 3);
    }
    public void moveRight() {
        if (isSlowed) return;
        if (moveDirection == RIGHT) return;
        startMove();
        moveDirection = RIGHT;
        movingTarget = new Vector3(180, 450, -0.2f);
        rotationTo = Quaternion.Euler(0, 0, 35);
        CancelInvoke("alignTank");
        Invoke("alignTank", 3);

    }
    /// <summary>
    /// Snaps to whatever movingTarget holds when it runs, which may already be the return-leg
    /// point, and sets rotation upright; isMoving is left unchanged.
    /// </summary>
    public void alignTank() {
        transform.position = movingTarget;
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Parameters for the first leg: base speed 200 and rotation step 0.07. The start rotation and
    /// position anchor the progress curve.
    /// </summary>
    public void startMove() {
        alignmentAfterMovement = true;
        movementSpeed = 200;
        rotationSpeed = 0.07f;


        isMoving = true;
        rotationFrom = Instance.transform.rotation;
        startPosition = Instance.transform.position;
        movementTimeStart = Time.time;
        movementStep = 0;
    }

    /// <summary>
    /// Nothing registers before the game starts. A main_parameters object flagged
    /// destroyTankOnCollision is lethal even during invulnerability; it is tilted by a random
    /// amount within 5 degrees either way, pushed down 5 units, and the tank explodes at once.
    /// </summary>
    private void OnTriggerEnter(Collider other) {

        if (!game_init.gameIsStarted) return;

        main_parameters col = other.GetComponent<main_parameters>();
        if (col != null) {
            if (col.destroyTankOnCollision) {
                hp -= 100;
                other.transform.rotation = Quaternion.Euler(0, 0, other.transform.rotation.eulerAngles.z + (Random.value * 10 - 5));
                other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y - 5, other.transform.position.z);
                objectExplosion();
                return;
            }
        }

        // Bullets, rockets and explosion rings are all ignored during the 2-second window after a
        // hit.
        if (invulnerable) return;


        bullet b = other.gameObject.GetComponent<bullet>();
        if (b != null) {
            // An enemy bullet removes 1 hp, plays the Hit animation and starts invulnerability.
            // bulletType 3 also removes 100, but only after the icons are refreshed, so death is
            // left to the hp check at the end.
            if (b.enemyBullet) {
                hp--;
                GetComponent<Animator>().SetBool("Hit", true);
                invulnerable = true;
                Invoke("disableInvulnerable", 2);
                if (interface_controller.Instance.soundOn) {
                    // Sound errors are swallowed so damage handling still finishes.
                    try {
                        interface_controller.Instance.damagedTank.Play();
                    } catch {
                    }
                }

                checkHPShow();
                if (b.bulletType == 3) {
                    hp -= 100;
                }
            }

        }

        // A normal rocket is lethal; a slowing rocket only blocks lane changes until
        // terrainMovement clears isSlowed. Neither starts invulnerability.
        rocket r = other.gameObject.GetComponent<rocket>();
        if (r != null) {
            if (!r.slower) {
                hp -= 100;
            }
            if (r.slower) {
                slowTank();

            }
        }

        // Enemy explosion rings damage like enemy bullets, without the sound or type check.
        if (other.gameObject.GetComponent("explosion_ring")) {
            explosion_ring e = other.GetComponent<explosion_ring>();
            if (e.enemyExplosionRing) {
                hp--;
                GetComponent<Animator>().SetBool("Hit", true);
                invulnerable = true;
                Invoke("disableInvulnerable", 2);
                checkHPShow();
            }
        }


        // One death check covers every damage path above.
        if (hp < 1) {
            objectExplosion();
        }



    }
    public Vector3 initial_pos;


    private void disableInvulnerable() {
        invulnerable = false;
        GetComponent<Animator>().SetBool("Hit", false);
    }

    /// <summary>
    /// Icon i is shown only when hp &gt; i: with hp 2 and three icons, icons 0 and 1 show; zero or
    /// negative hp hides them all.
    /// </summary>
    public void checkHPShow() {
        for (int i = 0; i < hp_icon.Length; i++) {
            hp_icon[i].active = false;
            if (hp > i) hp_icon[i].active = true;
        }
    }

    public void objectExplosion() {
        // isDeath is static and set below, so repeated lethal hits run the death sequence once.
        if (isDeath) {
            return;
        }
        interface_controller.Instance.interfMM.transform.SetParent(interface_controller.Instance.canvasObj.transform);



        for (int i = 0; i < hp_icon.Length; i++) {
            hp_icon[i].active = false;
        }
        Instantiate(PrefabManager.Instance.cannon_explosion, transform.position, PrefabManager.Instance.cannon_explosion.transform.rotation);
        Instantiate(PrefabManager.Instance.cannon_explosion_decal,
            new Vector3(transform.position.x,
                transform.position.y, -0.08f),
                transform.rotation);
        // removeObject runs 0.5 seconds later, after the explosion effects are spawned.
        Invoke("removeObject", 0.5f);

        transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + (Random.value * 10 - 5));
        transform.position = new Vector3(transform.position.x,
                transform.position.y + 5, transform.position.z + 0.05f);
        tank_cannon.Instance.active = false;
        tank_machinegun.Instance.active = false;

        isDeath = true;
        // terrainMovement scales tile movement by mainSpeed, so setting it to 0 stops the world.
        game_init.mainSpeed = 0f;
        // The life count for the current vehicle is lowered but never below 0, and saveData runs
        // after that so the new count is the one saved.
        if (interface_controller.Instance.lives[interface_controller.Instance.currentVehicle] > 0)
            interface_controller.Instance.lives[interface_controller.Instance.currentVehicle]--;

        game_init.saveData();
        game_init.tankIsKilled = true;
        if (interface_controller.Instance.soundOn) {
            try {
                interface_controller.Instance.missionOver.Play();
            } catch {
            }
        }




    }
    /// <summary>
    /// Deactivates the tank instead of destroying it, then ends the mission.
    /// </summary>
    void removeObject() {
        gameObject.active = false;
        game_init.mission_over();
    }

    public bool invulnerable;

    void Awake() {
        Instance = this;
    }
    /// <summary>
    /// Destroys the whole object, unlike removeObject, which only deactivates it.
    /// </summary>
    public void kill_tank() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Ignored before the game starts and for negative input. Every call passes the points to
    /// checkBoss on the game_init of the object named root and refreshes the bar. Example:
    /// specialMax 30, special 29, adding 3 gives 32, which is clamped to 30 and arms the special.
    /// </summary>
    public void checkSpecial(int specialPoints) {
        if (!game_init.gameIsStarted) return;
        if (specialPoints < 0) return;
        special += specialPoints;

        GameObject root = GameObject.Find("root");
        game_init gameInit = root.GetComponent<game_init>();
        gameInit.checkBoss(specialPoints);
        if (special >= specialMax) {
            special = specialMax;
            enableSpecialReady();
        }
        interface_controller.Instance.setSpecialProgressBar();

    }

    /// <summary>
    /// Returns if there is no Animator or the special is already armed, so the sound and message
    /// play once per charge even though checkSpecial keeps calling this at the cap.
    /// </summary>
    private void enableSpecialReady() {
        Animator animator = gameObject.GetComponent<Animator>();
        if (animator == null)
            return;
        if (animator.GetBool("special_ready") == true)
            return;

        if (interface_controller.Instance.soundOn) {
            try {
                interface_controller.Instance.specialReady.Play();
            } catch {
            }
        }

        animator.SetBool("special_ready", true);
        animator = leftSpecialArrow.GetComponent<Animator>();
        animator.SetBool("special_ready", true);
        animator = rightSpecialArrow.GetComponent<Animator>();
        animator.SetBool("special_ready", true);
        animator = interface_controller.Instance.xtra_progress_blink.GetComponent<Animator>();
        animator.SetBool("blinking", true);
        interface_controller.Instance.showMessage(text_base.Instance.getTextByID("special_ready"), false);

    }


    public GameObject leftSpecialArrow;
    public GameObject rightSpecialArrow;
    private GameObject specialFx;

    /// <summary>
    /// Works only with a full meter. It empties the meter, disarms the arrows and blink, and starts
    /// the effect for the type: 0 runs the sonic generator for 7 seconds, 1 enables the Bradley
    /// mode after 0.3 seconds, 2 spawns napalm with napalmEnabled for 10 seconds and
    /// sonicGeneratorEnabled for 7.
    /// </summary>
    public void checkSpecialActivation() {
        if (special < specialMax) {

            return;
        }
        special = 0;
        interface_controller.Instance.setSpecialProgressBar();
        Animator animator = gameObject.GetComponent<Animator>();
        animator.SetBool("special_ready", false);
        animator = leftSpecialArrow.GetComponent<Animator>();
        animator.SetBool("special_ready", false);
        animator = rightSpecialArrow.GetComponent<Animator>();
        animator.SetBool("special_ready", false);
        animator = interface_controller.Instance.xtra_progress_blink.GetComponent<Animator>();
        animator.SetBool("blinking", false);

        if (interface_controller.Instance.soundOn) {
            try {
                GetComponent<AudioSource>().Play();
            } catch {
            }
        }
        if (tankType == 0) {
            sonicGeneratorEnabled = true;
            animator = specialFx.GetComponent<Animator>();
            animator.SetBool("special_enabled", true);
            Invoke("disableSpecial", 7);
        }
        if (tankType == 1) {
            Invoke("enableBradley", 0.3f);

        }
        if (tankType == 2) {

            napalmEnabled = true;
            Instantiate(napalm, transform.position, napalm.transform.rotation);
            Invoke("disableSpecial", 7);
            Invoke("disableNapalm", 10);
            sonicGeneratorEnabled = true;
        }
    }

    /// <summary>
    /// tank_machinegun reads this to switch to the special bullet and a 0.1-second fire rate.
    /// </summary>
    public bool bradleySpecialEnabled;
    private void enableBradley() {
        bradleySpecialEnabled = true;

        Invoke("disableSpecial", 10);
    }

    /// <summary>
    /// sonicGeneratorEnabled is cleared for every type, then each type's own state is reset.
    /// </summary>
    public void disableSpecial() {
        sonicGeneratorEnabled = false;
        if (tankType == 0) {
            sonicGeneratorEnabled = false;
            Animator animator = specialFx.GetComponent<Animator>();
            animator.SetBool("special_enabled", false);
        }

        if (tankType == 1) {
            bradleySpecialEnabled = false;

        }
        if (tankType == 2) {
            sonicGeneratorEnabled = false;

        }

    }
    public void disableNapalm() {
        napalmEnabled = false;
    }
    /// <summary>
    /// Stays on until terrainMovement recycles a terrain tile, which clears isSlowed and hides the
    /// sign.
    /// </summary>
    public void slowTank() {
        isSlowed = true;
        slowSign.SetActive(true);

    }
}
