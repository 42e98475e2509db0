/*
 * Drives one alien ship through a repeating cycle: it picks a random point around the world
 * origin, glides toward it, turns toward the player, fires one raycast shot and then starts over.
 * GenerateNewPosition starts CoMoveShoot. On arrival, CoMoveShoot starts CoLookAtTarget to run
 * beside it, fires after ten seconds, stops the turning five seconds later and calls
 * GenerateNewPosition again, so the cycle repeats for as long as the object exists.
 */
using UnityEngine;
using System.Collections;

public class AlienMoveShoot : MonoBehaviour {

    float smoothing = 0.1f;
    float smoothingrotate = 0.2f;
    float distance = 500.0f;
    float range = 1000.0f;
    Vector3 target;
    Transform player;
    RaycastHit shootHit;
    int shootableMask;
    LineRenderer gunLine;
    AudioSource gunAudio;
    public GameObject particleAlien;

    void Awake()
    {
        shootableMask = LayerMask.GetMask("Shootable");
        gunLine = GetComponent<LineRenderer>();
        gunAudio = GetComponent<AudioSource>();
        // If no object with this name is in the scene, Find returns null and reading transform
        // throws.
        player = GameObject.Find("SpaceShipVR").transform;
    }

    void Start ()
    {
        GenerateNewPosition();
    }

    void GenerateNewPosition()
    {
        
       distance = Random.Range(500.0f, 1000.0f);
       // The target lies on a sphere centred on the origin; for example, a distance of 700 puts it
       // exactly 700 units from (0,0,0).
       target = Random.onUnitSphere * distance;

       smoothing = Random.Range(0.1f, 0.3f);
       // Turning speed is twice the move factor, so the 0.1–0.3 range gives 0.2–0.6 radians per
       // second in CoLookAtTarget.
       smoothingrotate = smoothing * 2.0f;

        StartCoroutine("CoMoveShoot");

    }

    IEnumerator CoMoveShoot()
    {
        while (Vector3.Distance(transform.position, target) > 5)
        {
            // Each frame the ship covers a fraction of the remaining gap, so it slows as it nears
            // the target, and the loop ends within 5 units rather than at an exact match.
            transform.position = Vector3.Lerp(transform.position, target, smoothing * Time.deltaTime);
            yield return null;
        }

        StartCoroutine("CoLookAtTarget");

        // Turning runs during this wait, so the shot follows whatever forward direction the ship
        // has reached by then.
        yield return new WaitForSeconds(10.0f);

        Shoot();

        yield return new WaitForSeconds(5.0f);
    
        // Stopping by name works because the routine was started with the string overload.
        StopCoroutine("CoLookAtTarget");

        GenerateNewPosition();

    }

    IEnumerator CoLookAtTarget()
    {
        while (true)
        {

            Vector3 alienDir = player.position - this.transform.position;
            float step = smoothingrotate * Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, alienDir, step, 0f);

            transform.rotation = Quaternion.LookRotation(newDir);
            
            yield return null;
        }
    }

    void Shoot()
    {
        if (!PlayerManager.gameover)
        {

            gunAudio.Play();

            gunLine.enabled = true;

            gunLine.SetPosition(0, transform.position);

            Ray shootRay = new Ray(transform.position, transform.forward);
            if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
            {
                // Only a collider tagged Player takes shield damage; any other shootable hit just
                // ends the beam there.
                if (shootHit.collider.tag == "Player")
                {
                    Instantiate(particleAlien, shootHit.point, Quaternion.identity);
                    PlayerManager.instance.PlayerShield(2);
                }
                gunLine.SetPosition(1, shootHit.point);
            }
            else
            {
                gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
            }

            // The beam stays visible for 0.2 seconds.
            Invoke("DisableEffects", 0.2f);
        }
    }
    public void DisableEffects()
    {
        gunLine.enabled = false;
    }
}
