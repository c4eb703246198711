/*
 * Auto-aiming main gun. checkNewTarget accepts one target at a time, Update turns toward it and
 * fires once within 1 degree, and after shotpause returnCannon swings it back to zero rotation
 * unless a new target has arrived. aimTarget is static, so only one target is tracked at any
 * moment.
 */
using UnityEngine;

public class tank_cannon : MonoBehaviour {
    public static tank_cannon Instance = null;
    public static GameObject aimTarget;


    public Quaternion rotationFrom = Quaternion.Euler(0, 0, 0);
    public Quaternion rotationTo = Quaternion.Euler(0, 0, 0);
    public float rotationAngle;
    public float turnSpeed = 3;
    public float startRotationTime;
    public float shotpause = 0.5f;
    public bool returnCannonPause, returnCannonNow;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        // The Lerp factor is the time since startRotationTime times turnSpeed; with turnSpeed 3 it
        // reaches 1 after a third of a second. rotationTo is recomputed every frame, so the gun
        // tracks a moving target and replaces the value set in checkNewTarget.
        if (aimTarget != null & !returnCannonPause) {

            rotationTo = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(gameObject, aimTarget) - 90);

            float angle = Time.time - startRotationTime;
            transform.rotation = Quaternion.Lerp(rotationFrom, rotationTo, angle * turnSpeed);
            float deviationAngle = Quaternion.Angle(transform.rotation, rotationTo);


            // On firing: recoil on the barrel and the tank, muzzle animation, sound, ejected
            // shell, then death_sequence is sent to the target before it is dropped.
            if (deviationAngle < 1) {

                cannon_barrel.Instance.shotRebound();
                tank.Instance.shotRebound();



                Instantiate(
                    PrefabManager.Instance.cannon_shot_animation,
                    new Vector3(transform.position.x, transform.position.y - 2, -0.5f),
                    Quaternion.Euler(0, 0, Mathf.Abs(transform.rotation.eulerAngles.z))
                    );
                if (interface_controller.Instance.soundOn) {
                    try {
                        GetComponent<AudioSource>().Play();
                    } catch {
                    }
                }
                machine_gun_shell.Create(transform.position, transform.rotation, true, false);
                aimTarget.SendMessage("death_sequence");
                aimTarget = null;

                // The pause blocks both aiming and new targets until returnCannon runs.
                returnCannonPause = true;
                Invoke("returnCannon", shotpause);



            }

        }




        // Uses the rotationFrom and startRotationTime set in returnCannon.
        if (aimTarget == null & returnCannonNow) {
            float angle = Time.time - startRotationTime;
            transform.rotation = Quaternion.Lerp(rotationFrom, rotationTo, angle * turnSpeed);


            // Stops returning within 1 degree of neutral.
            if (Quaternion.Angle(transform.rotation, rotationTo) < 1)
                returnCannonNow = false;


        }

    }
    private void returnCannon() {
        returnCannonPause = false;
        // Returns to neutral only if no target has been taken in the meantime.
        if (aimTarget == null) {
            rotationFrom = transform.rotation;
            startRotationTime = Time.time;
            rotationTo = Quaternion.Euler(0, 0, 0);
            returnCannonNow = true;
        }

    }

    /// <summary>
    /// Ignored before the game starts, while a target is held, during the post-shot pause, or when
    /// the target is already destroyed. new_aim must carry main_parameters.
    /// </summary>
    public void checkNewTarget(GameObject new_aim) {
        if (!game_init.gameIsStarted) return;
        if (aimTarget != null) return;
        if (returnCannonPause) return;
        main_parameters script = new_aim.GetComponent<main_parameters>();
        if (script.isDestroyed) return;
        returnCannonNow = false;
        aimTarget = new_aim;
        rotationFrom = transform.rotation;
        rotationTo = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(gameObject, new_aim));
        startRotationTime = Time.time;

        if (!game_init.tutorialCompleted)
            if (game_init.tutorialStep == 5)
                interface_controller.Instance.startTutorial(5);
    }

    void Awake() {
        Instance = this;
    }


}
