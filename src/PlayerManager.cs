/*
 * Runs a single game session. At Start it reads the saved level from GameControl, starts the
 * matching spawners and sets the goal text. After that it takes reports from other scripts through
 * Score, PortalHealth and PlayerShield. Level 1 counts asteroid kills up to 10, level 2 asks for
 * 100,000 points, and level 3 ends when the portal's health reaches zero. Reaching a goal saves
 * the next level and schedules a reload of scene 1. The static gameover flag stops the spawners
 * and alien shots once the shield or the portal falls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour {

    int shield = 100;
    int portalhealth = 1000;
    public Text shieldText, portalHealthText, levelText;
    float level = 1f;
    float score;
    float scoreadj;
    public Text scoreText, infoText;
    public static bool gameover = false;
    public GameObject portal, particlePortalEnd;
    public static PlayerManager instance;
    public GameObject[] gameoverObjects;
    public GameObject particlePlayerGameover;
    public Transform particleposGameover;
    float gameovertimer = 10f;

    void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a PlayerManager.
            Destroy(gameObject);

        // The flag is static and would keep its value across scene loads, so it is reset here for
        // a reloaded scene.
        gameover = false;
        shieldText.text = "shield " + shield + "%";
        shieldText.color = new Color32(50, 150, 50, 255);
        infoText.text = string.Empty;
        portalHealthText.text = string.Empty;
        portal.gameObject.SetActive(false);

        foreach(GameObject g in gameoverObjects)
        {
            g.SetActive(true);
        }

    }

    void Start()
    {
        GameControl.control.Load();
        level = GameControl.control.level;

        // GameControl.level is 0 when no save exists, so a first run is stored as level 1 at once.
        if (level < 1f)
        {
            level = 1f;
            GameControl.control.level = 1f;
            GameControl.control.Save();
        }

        levelText.text = "level " + level + "/3";

        score = GameControl.control.score;

        if (level == 1f)
        {
            infoText.text = "shoot 10 asteroids";
            AsteroidSpawn.instance.StartSpawningAsteroids();
            scoreText.text = "asteroids 0/10";
           
        }

        else if(level == 2f)
        {
            infoText.text = "score 100,000";
            AlienShipSpawn.instance.StartSpawningAlienShips();
            CloneShipSpawn.instance.StartSpawningClones();
            scoreText.text = "score " + score + "/100,000";
            
        }

        else if(level == 3f)
        {
            infoText.text = "destroy the alien space portal";
            AsteroidSpawn.instance.StartSpawningAsteroids();
            AlienShipSpawn.instance.StartSpawningAlienShips();
            CloneShipSpawn.instance.StartSpawningClones();
            portal.gameObject.SetActive(true);
            scoreText.text = "score " + score;
            portalHealthText.text = "portal " + portalhealth;
            
        }

        else
        {
            infoText.text = "shoot 10 asteroids";
            AsteroidSpawn.instance.StartSpawningAsteroids();
            scoreText.text = "asteroids 0/10";
        }
    }

    public void Score(float addscore)
    {
        if(level == 1f)
        {
            score = score + addscore;
            // At 10 points per asteroid, score divided by 10 is the kill count; the tenth kill
            // gives 100/10 = 10, which passes the check below.
            scoreadj = score / 10;
            if(scoreadj > 9)
            {
                scoreadj = 10;
                infoText.text = "level complete - you shot 10 asteroids!";
                Invoke("Play", gameovertimer);
                // Only the level is saved here; the level 1 score is not written to GameControl.
                GameControl.control.level = 2f;
                GameControl.control.Save();
            }
            scoreText.text = "asteroids " + scoreadj + "/10";
            SoundManager.instance.Success();
        }

        // Score never changes the local level, so only one branch runs per call even after
        // GameControl.level moves on.
        if(level == 2f)
        {
            score = score + addscore;

            if (addscore < 0)
            {
                infoText.text = "-10,000 points! - don't shoot your own ships!";
                Invoke("InfoTextOff", 5.0f);
            }

            // A -10,000 penalty on a low score is floored at 0.
            if(score < 0)
            {
                score = 0;
            }

            if (score > 100000f)
            {
                infoText.text = "level complete - you scored 100,000!";
                Invoke("Play", gameovertimer);
                // Saved to disk by the Save call a few lines below.
                GameControl.control.level = 3f;
            }
            GameControl.control.score = score;
            GameControl.control.Save();
            scoreText.text = "score " +  score + "/100,000";
            SoundManager.instance.Success();
        }

        if(level == 3f)
        {
            score = score + addscore;

            if (addscore < 0)
            {
                infoText.text = "-10,000 points! - don't shoot your own ships!";
                Invoke("InfoTextOff", 5.0f);
            }

            if (score < 0)
            {
                score = 0;
            }

            GameControl.control.score = score;
            GameControl.control.Save();
            scoreText.text = "score " + score;
            SoundManager.instance.Success();
        }
    }

    public void PortalHealth(int damage)
    {
       
        // EnemyHealth calls this on every portal hit; the call is ignored outside level 3 and
        // after game over.
        if (level == 3f && gameover == false)
        {
            portalhealth -= damage;

            if (portalhealth < 1)
            {
                portalhealth = 0;
                gameover = true;
                infoText.text = "game complete - you destroyed the alien portal!";
                portal.SetActive(false);
                Instantiate(particlePortalEnd, portal.transform.position, Quaternion.identity);
                Invoke("Play", 15f);
                
            }
            portalHealthText.text = "portal " + portalhealth;
            SoundManager.instance.Impact();
        }
    }

    public void PlayerShield(int damage)
    {
        if (gameover == false)
        {
            shield -= damage;

            // Each alien hit from AlienMoveShoot removes 2, so starting from 100 the text turns
            // red at 8, after 46 hits, and the game ends at 0, after 50 hits.
            if (shield < 10)
            {
                shieldText.color = new Color32(150, 0, 0, 255);
            }

            if (shield < 1)
            {
                shield = 0;
                gameover = true;
                infoText.text = "game over - your shield was destroyed!";

                // Hides the objects that Awake turned on.
                foreach (GameObject g in gameoverObjects)
                {
                    g.SetActive(false);
                }

                Instantiate(particlePlayerGameover, particleposGameover.position, Quaternion.identity);

                Invoke("Play", gameovertimer);

                SoundManager.instance.GameOver();
            }
            shieldText.text = "shield " + shield + "%";
            SoundManager.instance.Impact();
        }
    }

    void Play()
    {
        // Reloads scene index 1, whose Start reads the newly saved level.
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Together with the 5-second Invoke in Score, this clears the info text 10 seconds after a
    /// penalty.
    /// </summary>
    public void InfoTextOff()
    {
        Invoke("InfoTextOffTimer", 5.0f);
    }

    void InfoTextOffTimer()
    {
        infoText.text = string.Empty;
    }
}
