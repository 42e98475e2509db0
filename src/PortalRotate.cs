/*
 * Spins the object slowly about its local Y axis.
 */
using UnityEngine;

public class PortalRotate : MonoBehaviour {

	float speed = 0.1f; 

	void LateUpdate () 
	{  
		// 45 × 0.1 gives 4.5 degrees per second.
		transform.Rotate (new Vector3 (0, 45, 0) * Time.deltaTime * speed); 
	}
}
