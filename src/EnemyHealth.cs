/*
 * Tracks health for any shootable target and pays out score when the target dies. Ordinary targets
 * start with 10 health. An object tagged Portal starts with 1000 and reports each hit to
 * PlayerManager.PortalHealth. On death the object spawns a particle effect, picks a score by its
 * tag, plays the success sound, reports the score and destroys itself.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    int startinghealth = 10;
    int currenthealth;
    bool isDead;
    public GameObject enemyDeathParticle;
    float scorevalue = 10f;
    bool portal = false;


    void Start()
    {
        if(gameObject.tag == "Portal")
        {
            currenthealth = 1000;
            portal = true;
        }

        else
        {
            currenthealth = startinghealth;
        }
            
    }

    public void TakeDamage(int amount)
    {
        // Destroy takes effect at the end of the frame, so this stops later hits in the same frame
        // from running Death twice.
        if (isDead)
        {
            return;
        }

        currenthealth -= amount;

        if(portal == true)
        {
            // Each hit reports 1 to the portal display, whatever amount was dealt.
            PlayerManager.instance.PortalHealth(1);
        }

        if (currenthealth < 1)
        {
            Death();
        }
    }

    void Death()
    {
        isDead = true;
        Instantiate(enemyDeathParticle, transform.position, Quaternion.identity);
        if(gameObject.tag == "Asteroid")
        {
            scorevalue = 10f;
        }

        else if (gameObject.tag == "Bomber")
        {
            scorevalue = 250f;
        }

        else if (gameObject.tag == "Fighter")
        {
            scorevalue = 500f;
        }

        else if (gameObject.tag == "CommandShip")
        {
            scorevalue = 1000f;
        }

        else if (gameObject.tag == "AlienOther")
        {
            scorevalue = 1500f;
        }

        else if (gameObject.tag == "CloneShip")
        {
            scorevalue = -10000f;
        }

        else
        {
            scorevalue = 10f;
        }

        SoundManager.instance.Success();
        PlayerManager.instance.Score(scorevalue);
        Destroy(gameObject);
    }
}
