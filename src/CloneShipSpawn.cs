/*
 * Keeps a single instance that, once StartSpawningClones is called, tops up the "CloneShip"-tagged
 * population every 5 seconds until PlayerManager.gameover turns true.
 */
using UnityEngine;
using System.Collections;

public class CloneShipSpawn : MonoBehaviour 
{
	public GameObject clonePrefab;
	GameObject[] clone;

	float numberClone;
	float spawndistance;

	public static CloneShipSpawn instance = null;

	/// <summary>
	/// A second copy destroys its own GameObject, so the static instance always refers to the first
	/// one awakened.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public void StartSpawningClones() 
	{
		StartCoroutine ("CoSpawnClone");
	}

	IEnumerator CoSpawnClone()
	{
		while(!PlayerManager.gameover)
		{
			clone = GameObject.FindGameObjectsWithTag ("CloneShip");
			numberClone = clone.Length;

			// At most one clone is added per 5-second tick, so from 0 clones it takes about 25
			// seconds to reach 5.
			if(numberClone < 5)
			{
				spawndistance = Random.Range (250f, 1000f);
				// The position is measured from the world origin, between 250 and 1000 units out
				// in a random direction.
				Vector3 pos = Random.onUnitSphere * spawndistance;
				Instantiate(clonePrefab, pos, Quaternion.identity);
			}
			yield return new WaitForSeconds(5);
		}
	}
}
