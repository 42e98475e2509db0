/*
 * Keeps the alien fleet topped up once PlayerManager calls StartSpawningAlienShips through the
 * static instance. Every second a coroutine counts the objects tagged CommandShip, Fighter or
 * Bomber. While the sum is under 10, it adds one random prefab at a random point 250–1000 units
 * from the origin, so at most one ship appears per check. The loop ends at the first check after
 * PlayerManager.gameover becomes true.
 */
using UnityEngine;
using System.Collections;

public class AlienShipSpawn : MonoBehaviour {

    public GameObject[] alienShipPrefab;
    GameObject[] commandships, fighters, bombers;
    float numberCommandShips, numberFighters, numberBombers, totalnumber;
    float spawndistance;
    public static AlienShipSpawn instance = null;

    void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. 
            Destroy(gameObject);
    }

    public void StartSpawningAlienShips()
    {
        StartCoroutine("CoSpawnAlienShips");
    }

    IEnumerator CoSpawnAlienShips()
    {
        while (!PlayerManager.gameover)
        {

            commandships = GameObject.FindGameObjectsWithTag("CommandShip");
            numberCommandShips = commandships.Length;

            fighters = GameObject.FindGameObjectsWithTag("Fighter");
            numberFighters = fighters.Length;

            bombers = GameObject.FindGameObjectsWithTag("Bomber");
            numberBombers = bombers.Length;

            // The counts are held as floats, but each one is a whole number of tagged objects.
            totalnumber = numberCommandShips + numberFighters + numberBombers;

            if(totalnumber < 10)
            {
                spawndistance = Random.Range(250f, 1000f);
                Vector3 randomPosition = Random.onUnitSphere * spawndistance;
                // With int arguments the upper bound is excluded, so the index always falls inside
                // the prefab array.
                int i = Random.Range(0, alienShipPrefab.Length);

                Instantiate(alienShipPrefab[i], randomPosition, Quaternion.identity);
            }  
           
            yield return new WaitForSeconds(1);

        }
    }
}
