/*
 * Target that reacts to death_sequence, which tank_cannon sends by SendMessage: it explodes 0.2
 * seconds later, tips over, is marked destroyed, and is removed 1 second after that.
 */
using UnityEngine;

public class targetBehavior : MonoBehaviour {
    public bool isDestroyed;
	// Use this for initialization
	void Start () {
	
	}
    void death_sequence()
    {
        Invoke("objectExplosion", 0.2f);
    }
    void objectExplosion()
    {
        Instantiate(PrefabManager.Instance.cannon_explosion, new Vector3(transform.position.x, transform.position.y, -0.9f), PrefabManager.Instance.cannon_explosion.transform.rotation);
        Instantiate(PrefabManager.Instance.cannon_explosion_decal,
                new Vector3(transform.position.x,
                    transform.position.y, -0.13f),
                    transform.rotation);
        Invoke("removeObject", 1);

        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x + (Random.value * 10 - 5), 270, 90);
        transform.position = new Vector3(transform.position.x, transform.position.y - 5, transform.position.z);
        // Setting main_parameters.isDestroyed as well makes checkNewTarget reject this target.
        isDestroyed = GetComponent<main_parameters>().isDestroyed = true;

    }

    void removeObject()
    {
        Destroy(gameObject);
    }
}
