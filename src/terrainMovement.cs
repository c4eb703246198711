/*
 * Scrolls a terrain tile by mainSpeed and recycles it once it passes the upper border: it clears
 * the tank's slow, awards statistics and score outside boss mode, spawns a replacement tile and
 * enemies, and raises the world speed.
 */
using UnityEngine;

public class terrainMovement : MonoBehaviour {

    public Vector3 Direction = Vector3.up;

    public GameObject pivot;
       

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        transform.position += Direction * game_init.mainSpeed * Time.deltaTime;

        if (transform.position.y >= game_init.upperBorder + gameObject.transform.localScale.y)
        {
            // Without a tank the tile is neither recycled nor destroyed and keeps moving.
            if (tank.Instance == null) return;
            tank.Instance.isSlowed = false;
            tank.Instance.slowSign.SetActive(false);
            if (!game_init.bossMode & game_init.gameIsStarted)
                game_init.gameStatistics[0] += 20;

            if (!game_init.bossMode & game_init.gameIsStarted)
            {
                game_init.score_int += 10;
                interface_controller.Instance.updateScore();
            }

            Vector3 position = serviceFunctions.getRelativeCoordinates(transform.position.x, transform.position.y - gameObject.transform.localScale.y * 5 + 5, 0.01f);
            GameObject newTerrainTile = Instantiate(PrefabManager.Instance.TerrainPrefab, serviceFunctions.getAbsoluteCoordinates(position), PrefabManager.Instance.TerrainPrefab.transform.rotation) as GameObject;
            tank.Instance.lastTerrainTile = newTerrainTile;
            Destroy(gameObject); 
            enemyCreation.Instance.generateEnemy(position); 
            
            
            // Each recycled tile adds 0.5 to the world speed, capped at 350.
            game_init.mainSpeed += 0.5f;
            if (game_init.mainSpeed > 350)
                game_init.mainSpeed = 350;


            // Lane targets sit at x of plus or minus 180, so beyond 370 from center the tank is
            // destroyed.
            if (Mathf.Abs(tank.Instance.transform.position.x) > 370) {
                tank.Instance.objectExplosion();
            }
        }
	}
}
