/*
 * Spawns a particle effect on any trigger contact, then destroys itself.
 */
using UnityEngine;

public class CloneCollision : MonoBehaviour {

	public GameObject playerParticle;

	void OnTriggerEnter (Collider other)
	{
		Instantiate (playerParticle, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
