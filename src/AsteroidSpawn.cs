/*
 * Keeps up to 10 asteroids in play once PlayerManager calls StartSpawningAsteroids through the
 * static instance. Every two seconds it counts the objects tagged Asteroid, and if there are fewer
 * than 10 it adds one random prefab 250–1000 units from the origin in a random direction. The loop
 * stops at the first check after PlayerManager.gameover is set.
 */
using UnityEngine;
using System.Collections;

public class AsteroidSpawn : MonoBehaviour {

    public GameObject[] asteroidPrefab;
    GameObject[] asteroids;
    float numberAsteroids;
    float spawndistance;
    public static AsteroidSpawn instance = null;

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

    public void StartSpawningAsteroids()
    {
        StartCoroutine("CoSpawnAsteroids");
    }

    IEnumerator CoSpawnAsteroids()
    {
        while (!PlayerManager.gameover)
        {
            
            asteroids = GameObject.FindGameObjectsWithTag("Asteroid");

            numberAsteroids = asteroids.Length;

            if (numberAsteroids < 10)
            {
                spawndistance = Random.Range(250f, 1000f);

                Vector3 randomPosition = Random.onUnitSphere * spawndistance;

                // The int overload excludes the upper bound; if the prefab array is empty,
                // indexing it throws.
                int i = Random.Range(0, asteroidPrefab.Length);

                Instantiate(asteroidPrefab[i], randomPosition, Quaternion.identity);

            
             }

            yield return new WaitForSeconds(2);

        }
    }
}
