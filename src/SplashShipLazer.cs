/*
 * After a 5-second warm-up, repeatedly aims at the "Portal"-tagged object and raycasts toward it,
 * flashing the beam, a particle and an impact sound only on a Portal hit. Shots are spaced by a
 * random 2–5 second ShotTimer.
 */
using System.Collections;
using UnityEngine;

public class SplashShipLazer : MonoBehaviour
{
	float weaponRange = 1000f;
	private LineRenderer line;
	private Transform portal;
	/// <summary>
	/// Lets only one shot through at a time; ShotTimer sets it back to true 2 to 5 seconds after
	/// each shot, whether or not it hits the Portal.
	/// </summary>
	private bool delay = true;
	private WaitForSeconds shotDuration = new WaitForSeconds (0.1f);

	int timer;
	bool startlazertimer;

	public GameObject particleLazer;

	void Start()
	{
		line = gameObject.GetComponent<LineRenderer> ();
		line.enabled = false;
		// Requires a "Portal"-tagged object to exist at Start; the transform is cached and reused
		// for every shot.
		portal = GameObject.FindGameObjectWithTag ("Portal").transform;
		StartCoroutine ("StartTimer");
	}

	IEnumerator StartTimer()
	{
		while (timer < 5) 
		{
			timer++;
			yield return new WaitForSeconds (1);
		}
		startlazertimer = true;
	}

	void Update()
	{
		if (startlazertimer && delay) 
			{
			delay = false;
			StartCoroutine (ShotTimer ());
			// Facing the portal first makes transform.forward the aim direction used by the ray.
			transform.LookAt (portal);
			Ray ray = new Ray (transform.position, transform.forward);
			line.SetPosition (0, ray.origin);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit, weaponRange)) 
				{
					// The beam endpoint is updated on any hit, but the line is only shown when the
					// hit collider is the Portal; a blocking object leaves it hidden.
					line.SetPosition (1, hit.point);
					if (hit.collider.tag == "Portal") 
					{
						StartCoroutine (ShotEffect ());
						Instantiate (particleLazer, hit.point, Quaternion.identity);
						SoundManager.instance.Impact ();
					}
				}
			}
		}

	/// <summary>
	/// Shows the line for 0.1 seconds using a cached WaitForSeconds.
	/// </summary>
	IEnumerator ShotEffect()
	{
		line.enabled = true;
		yield return shotDuration;
		line.enabled = false;
	}

	IEnumerator ShotTimer()
	{
		float randomtimer = Random.Range (2f, 5f);
		yield return new WaitForSeconds (randomtimer);
		delay = true;
	}

}
