/*
 * Holds prefab references for the game and exposes them through a lazily found singleton, so
 * gameplay scripts can instantiate prefabs such as PrefabManager.Instance.cannon_explosion without
 * keeping their own references. Instance searches the scene with FindObjectOfType only while the
 * cached reference is null, and reuses it after that. The fields are plain public GameObject slots
 * filled in the Unity inspector, and nothing here loads or checks them, so an unassigned slot
 * reaches callers as null.
 */
using UnityEngine;
public class PrefabManager : MonoBehaviour
{
    /// <summary>
    /// Cached component that stays null until Instance first finds one; Unity's overloaded null
    /// test also treats a destroyed component as null, which starts a new search.
    /// </summary>
    static private PrefabManager m_Instance = null;
    static public PrefabManager Instance
    {
        get {
            // While no PrefabManager is in the scene, the search runs on every access and returns
            // null, and callers such as boss and bullet read fields from the result without
            // checking it.
            if (m_Instance == null)
            {
                m_Instance = (PrefabManager)FindObjectOfType(typeof(PrefabManager));
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// Public slots assigned in the inspector; this class never reads any of them itself.
    /// </summary>
    public GameObject TerrainPrefab;
    public GameObject TankPrefab;
    public GameObject JeepPrefab;
	public GameObject bradleyPrefab;
	public GameObject pyroPrefab;
    public GameObject JeepPrefab_tmp;
    public GameObject JeepTireMarkPrefab;
    public GameObject initial_tire_mark;
    public GameObject JeepTireMarkBloodPrefab;
    public GameObject JeepBullet;
	public GameObject fireBullet;
	public GameObject fireRing;
	public GameObject bradleySpecialBullet;
    public GameObject enemyBullet;
    public GameObject aimTarget;
    public GameObject soldier;
    public GameObject bazooka;
    public GameObject wall;
    public GameObject bomber;
    public GameObject bomber_gunner;
    public GameObject bradley;
    public GameObject missile_jeep;
    public GameObject spiker;
    public GameObject spike_dropper;
    public GameObject enemy_tank;
    public GameObject enemy_jeep;
    public GameObject land_mine;
    public GameObject copter_01;
    public GameObject copter_02;
    public GameObject trike;
    public GameObject rocket_launcher;
    public GameObject buggy;
    public GameObject infantryGen;
    public GameObject slower;
    public GameObject planter;
    public GameObject bpla;
    public GameObject bazooka_decal;
    public GameObject cannon_shot_animation;
    public GameObject cannon_explosion;
    public GameObject small_explosion;
    public GameObject cannon_explosion_decal;
    public GameObject napalm_shot;
	public GameObject enemyMachineGunShot;
    public GameObject explosion_decal_small;
    public GameObject blood_decal;
    public GameObject shell_machinegun;
    public GameObject shell_cannon;
    public GameObject bullet_hit;
    public GameObject machinegun_shot;
    public GameObject radar_mark;
    public GameObject explosion_ring;
    public GameObject blood_shot;
    public GameObject fire;
    public GameObject fire_mark;
    public GameObject blood_shot_decal;
    public GameObject slowSign;
    public GameObject bush;
    public GameObject bush_shot;
    public GameObject bush_splashed;
    public GameObject dirt;
    public GameObject log;
    public GameObject rocks;
    public GameObject boss_01;
    public GameObject boss_02;
    public GameObject boss_03;
    public GameObject tutorialRight;
    public GameObject tutorialText;
    public GameObject tutorialAim;
    public GameObject winter_bush;
    public GameObject winter_log;
    public GameObject winter_dirt;
    public GameObject winter_rocks;
    public GameObject winter_bush_splashed;

    public GameObject sand_bush;
    public GameObject sand_dirt;
    public GameObject sand_rocks;
    public GameObject sand_bush_splashed;
}
