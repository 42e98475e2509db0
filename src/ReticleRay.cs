/*
 * Lets the player pick a turret position by looking at it. Each frame a 50-unit ray from the
 * centre of the parent camera's view looks for a collider tagged TurretPosition. On a hit it calls
 * TurretManager.ChooseTurret and plays the button sound, and the switch flag then blocks another
 * pick for one second.
 */
using UnityEngine;
using System.Collections;

public class ReticleRay : MonoBehaviour
{
    Camera fpsCam;
    private float range = 50f;
    bool turretpositionswitch = true;
    float turretpositiondelay = 1f;

    // Use this for initialization
    void Start ()
    {
        fpsCam = GetComponentInParent<Camera>();
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        Vector3 rayOrigin = fpsCam.ViewportToWorldPoint(new Vector3(0.5F, 0.5F, 0));
        RaycastHit shootHit;
        if (Physics.Raycast(rayOrigin, fpsCam.transform.forward, out shootHit, range))
        {
            if (shootHit.collider.tag == "TurretPosition" && turretpositionswitch == true)
            {
                turretpositionswitch = false;

                StartCoroutine(TurretPosition());

            }
            
        }
    }

    IEnumerator TurretPosition()
    {
        TurretManager.instance.ChooseTurret();
        SoundManager.instance.ButtonPressed();

        yield return new WaitForSeconds(turretpositiondelay);

        turretpositionswitch = true;
    }

}
