/*
 * Player machine gun that turns toward the pointer every frame and fires while mouse button 0 is
 * held, using the bullet for the tank's type or the Bradley special bullet. It does nothing before
 * the game starts or while paused.
 */
using UnityEngine;

public class tank_machinegun : MonoBehaviour {
    private float machinegun_counter;
    public float machinegun_fire_rate = 0.2f;
    public float hold;
    private float current_hold;
    public static tank_machinegun Instance;
    public GameObject shot_fire;
    public GameObject weaponPoint;
    public bool invertedShells;
    void Start() {
        current_hold = hold;
    }

    void Update() {



        if (!game_init.gameIsStarted | game_init.pauseEnabled) {
            return;
        }

        gunTowardOnTouch();

        // Releasing the button resets the timer and restores the extra hold delay for the next
        // burst.
        if (!Input.GetMouseButton(0)) {
            current_hold = hold;
            machinegun_counter = 0;
        }

        // Trace with hold 0.5 and rate 0.2, pressed at t=10 with the counter at 0: it fires at
        // once, sets the counter to 10.2, fires next after 10.7, then drops the hold and fires
        // every 0.2 seconds, so hold delays only the second shot.
        if (Input.GetMouseButton(0) & Time.time > machinegun_counter + current_hold) {
            if (machinegun_counter != 0)
                current_hold = 0;
            machinegun_counter = Time.time + machinegun_fire_rate;

            if (!game_init.tutorialCompleted)
                if (game_init.tutorialStep == 3)
                    interface_controller.Instance.aimTutorial();

            // The Bradley special overrides the fire interval to 0.1 seconds.
            if (tank.Instance.bradleySpecialEnabled)
                machinegun_counter = Time.time + 0.1f;



            if (!tank.Instance.bradleySpecialEnabled) {
                if (tank.Instance.tankType == 0 | tank.Instance.tankType == 1)
                    Instantiate(PrefabManager.Instance.JeepBullet,
                    new Vector3(weaponPoint.transform.position.x,
                        weaponPoint.transform.position.y, -0.25f),
                        transform.rotation);
               if (tank.Instance.tankType == 2)
                    Instantiate(PrefabManager.Instance.fireBullet,
                    new Vector3(weaponPoint.transform.position.x,
                        weaponPoint.transform.position.y, -0.25f),
                        transform.rotation);
            }
            if (tank.Instance.bradleySpecialEnabled) {
                Instantiate(PrefabManager.Instance.bradleySpecialBullet,
                   new Vector3(weaponPoint.transform.position.x,
                       weaponPoint.transform.position.y, -0.25f),
                       transform.rotation);

            }

            machine_gun_shell.Create(transform.position, transform.rotation, false, invertedShells);

            GameObject fire = Instantiate(shot_fire,
                new Vector3(weaponPoint.transform.position.x,
                    weaponPoint.transform.position.y, -0.25f),
                    transform.rotation) as GameObject;

            // Parenting makes the muzzle flash follow the gun's rotation.
            fire.transform.parent = transform;

        }


    }
    private void gunTowardOnTouch() {

        transform.rotation = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfMouse(gameObject));
    }
    void Awake() {
        Instance = this;
    }
}
