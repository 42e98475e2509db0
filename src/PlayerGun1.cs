/*
 * Fires the player's hitscan gun from the centre of this camera's view, at most once every 0.1
 * seconds. In controller mode, which ChooseControlMode toggles, holding Fire1 keeps the trigger
 * down. Otherwise a shot is queued whenever the centre ray rests on a shootable collider not
 * tagged Player, and ShootGun can also queue one. Each shot resets the timer, plays the gun sound
 * and deals 1 damage to any EnemyHealth it hits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerGun1 : MonoBehaviour {

    int damagePerShot = 1;
    float timeBetweenBullets = 0.1f;
    float timer;
    float range = 1000f;
    AudioSource gunAudio;
    bool shoot;
    Camera fpsCam;
    public GameObject particleHit;
    int shootableMask;
    bool controllerbutton, controller;

   void Awake()
    {
        shootableMask = LayerMask.GetMask("Shootable");
        fpsCam = GetComponent<Camera>();
        gunAudio = GetComponent<AudioSource>();
    }

	
    public void ShootGun()
    {
        shoot = true;
    }

    public void ShootGunStop()
    {
        shoot = false;
    }

    /// <summary>
    /// Both flags flip together, so controller always matches controllerbutton.
    /// </summary>
    public void ChooseControlMode()
    {
        if(controllerbutton == false)
        {
            controllerbutton = true;
            controller = true;
        }

        else
        {
            controllerbutton = false;
            controller = false;
        }
    }

	// Update is called once per frame
	void LateUpdate ()
    {
        timer += Time.deltaTime;
        if(controller == true)
        {
            if (Input.GetButton("Fire1"))
            {
                shoot = true;
            }
            else
            {
                shoot = false;
            }

            if (shoot && timer >= timeBetweenBullets)
            {
                Shoot();
            }
        }
        else
        {
            // A viewport z of 0 places the origin at the camera itself, aimed along its forward
            // axis.
            Vector3 rayOrigin = fpsCam.ViewportToWorldPoint(new Vector3(0.5F, 0.5F, 0));
            RaycastHit shootHit;
            if (Physics.Raycast(rayOrigin, fpsCam.transform.forward, out shootHit, range, shootableMask))
            {
                if (shootHit.collider.tag != "Player")
                {
                    shoot = true;
                }
            }

            if (shoot && timer >= timeBetweenBullets)
            {
                // Cleared before firing, so auto-fire needs a new hit on a later frame before it
                // shoots again.
                shoot = false;
                Shoot();
            }
        }
    }

    void Shoot()
    {
        timer = 0f;

        gunAudio.Play();

        Vector3 rayOrigin = fpsCam.ViewportToWorldPoint(new Vector3(0.5F, 0.5F, 0));
        RaycastHit shootHit;

        if (Physics.Raycast(rayOrigin, fpsCam.transform.forward, out shootHit, range, shootableMask))
        {
            // A hit on a collider with no EnemyHealth ends the shot with no effect.
            EnemyHealth enemyHealth = shootHit.collider.GetComponent<EnemyHealth>();

            if (enemyHealth != null)
            {
                Instantiate(particleHit, shootHit.point, Quaternion.identity);
                damagePerShot = 1;
                enemyHealth.TakeDamage(damagePerShot);
            }
            }
    }
}
