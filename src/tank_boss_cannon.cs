/*
 * Boss turret that aims at the player, shells the spot marked by a crosshair, launches bpla waves,
 * and takes player bullet hits until it dies. Start sets off two Invoke loops: getReadyToFire,
 * fire 2 seconds later, then getReadyToFire again after 14 seconds; and bplaReady, launchBpla 1
 * second later, then bplaReady again after 15 seconds. The turret turns toward the tank only while
 * not readyToFire. Hits shrink a health bar and give the tank special points, and at zero hp the
 * parent boss receives death_sequence.
 */
using UnityEngine;

public class tank_boss_cannon : MonoBehaviour {
    private bool readyToFire;
    public GameObject crossFire;

    private Vector3 currentCrossFirePosition;
    public GameObject cannonBullet;
    public GameObject fireAlert;
    public GameObject bplaAlert;
    public int max_hp;
    private int hp;
    public GameObject bar;

	// Use this for initialization
	void Start () {
        hp = max_hp;
        // The first shelling comes at 15 seconds and the first wave at 23.
        Invoke("getReadyToFire", 15);
        Invoke("bplaReady", 23);
        crossFire.SetActive(false);
        fireAlert.SetActive(false);
        bplaAlert.SetActive(false);
        // The turret cannot be hit until enableCollider is called.
        collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (readyToFire)
        {
            // Keeps the crosshair on the spot the tank held when aiming began.
            crossFire.transform.position = currentCrossFirePosition;
        }

        if (!readyToFire) {
            // The angle to the tank is offset by 90 degrees; lerping by deltaTime times 5 closes
            // part of the gap each frame, giving an eased turn.
            float rotationAngle = -90;
            Quaternion rotationFrom = transform.rotation;
            Quaternion rotationTo = Quaternion.Euler(0, 0, serviceFunctions.getAngleOfObject(gameObject, tank.Instance.transform.position) - rotationAngle);
            
            transform.rotation = Quaternion.Lerp(rotationFrom, rotationTo, Time.deltaTime * 5);
        }
	}
    /// <summary>
    /// Only player bullets count; each hit gives the tank 1 special point.
    /// </summary>
    void OnTriggerEnter(Collider other) {

        bullet b = other.gameObject.GetComponent<bullet>();
        if (b == null) return;
        if (b.enemyBullet) return;



        if (interface_controller.Instance.soundOn) {
            try {
                GetComponent<AudioSource>().Play();
            } catch {
            }
        }
        
        hp--;
        tank.Instance.checkSpecial(1);
        refreshBar();
        
        // hp starts at max_hp and falls by 1 per hit, so it equals 0 exactly once. Destruction is
        // deferred to the end of the frame, so the hit animation below still runs.
        if (hp == 0) {
            destroyCannon();
        }
       
        Animator animator = GetComponent<Animator>();
        animator.Play("bullet_hit");
        
    }

    /// <summary>
    /// The bar height is linear in hp with full height 0.81; for example max_hp 10 and hp 4 gives
    /// 0.324.
    /// </summary>
    private void refreshBar() {
        float step = 0.81f / max_hp;
        bar.transform.localScale = new Vector3(bar.transform.localScale.x, hp * step, bar.transform.localScale.z);
    }

    private void getReadyToFire() {
        readyToFire = true;
        crossFire.SetActive(true);
        fireAlert.SetActive(true);

        // Marks the tank's current x and y at the turret's depth, and the shells land there 2
        // seconds later.
        crossFire.transform.position = new Vector3(tank.Instance.transform.position.x,
                                    tank.Instance.transform.position.y,
                                    transform.position.z);
        currentCrossFirePosition = crossFire.transform.position;
        Invoke("fire", 2);
    }

    private void fire() {
        // Each of the four shells is scattered with the integer Random.Range, whose upper bound is
        // exclusive: x offset -30 to 29, y offset -10 to 9.
        Instantiate(cannonBullet,new Vector3(crossFire.transform.position.x+Random.Range(-30,30),
                                            crossFire.transform.position.y+Random.Range(-10,10),
                                            -0.1f),
                                            transform.rotation);

        Instantiate(cannonBullet,new Vector3(crossFire.transform.position.x+Random.Range(-30,30),
                                            crossFire.transform.position.y+Random.Range(-10,10),
                                            -0.1f),
                                            transform.rotation);


        Instantiate(cannonBullet,new Vector3(crossFire.transform.position.x+Random.Range(-30,30),
                                            crossFire.transform.position.y+Random.Range(-10,10),
                                            -0.1f),
                                            transform.rotation);

        Instantiate(cannonBullet,new Vector3(crossFire.transform.position.x+Random.Range(-30,30),
                                            crossFire.transform.position.y+Random.Range(-10,10),
                                            -0.1f),
                                            transform.rotation);

        crossFire.SetActive(false);
        readyToFire = false;
        fireAlert.SetActive(false);
        Invoke("getReadyToFire", 14);
    }




    private void bplaReady() {
        bplaAlert.SetActive(true);
        Invoke("launchBpla", 1);
    }

    /// <summary>
    /// Three bpla spawn at fixed points: one centered and two 200 units to each side and lower.
    /// </summary>
    private void launchBpla() {
        bplaAlert.SetActive(false);
        Instantiate(PrefabManager.Instance.bpla, new Vector3(0,-700,-0.25f), PrefabManager.Instance.bpla.transform.rotation);
        Instantiate(PrefabManager.Instance.bpla, new Vector3(-200, -830, -0.25f), PrefabManager.Instance.bpla.transform.rotation);
        Instantiate(PrefabManager.Instance.bpla, new Vector3(200, -830, -0.25f), PrefabManager.Instance.bpla.transform.rotation);
        Invoke("bplaReady", 15);
    }
    public void enableCollider() {
        collider.enabled = true;
    }

    private void destroyCannon() {
        Instantiate(PrefabManager.Instance.cannon_explosion, 
                            new Vector3(
                            transform.position.x,
                            transform.position.y, -0.28f), PrefabManager.Instance.cannon_explosion.transform.rotation);
                            Instantiate(PrefabManager.Instance.cannon_explosion_decal,
                                            new Vector3(
                                                transform.position.x,
                                                transform.position.y, -0.1f),
                                                transform.rotation);
        // Requires the parent to carry a boss component, which runs the boss death sequence.
        boss boss = transform.parent.gameObject.GetComponent<boss>();
        boss.death_sequence();
        DestroyObject(gameObject); 

    }
}
