/*
 * Any trigger contact except a "Portal"-tagged one destroys the other object, with a particle
 * burst and impact sound.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour 
{

	public GameObject playerParticle;

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag != "Portal") 
		{ 
			Instantiate (playerParticle, transform.position, Quaternion.identity);
			Destroy(other.gameObject);
			SoundManager.instance.Impact ();
		}
	}
}
