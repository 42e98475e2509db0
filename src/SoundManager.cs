using UnityEngine;

/// <summary>
/// One SoundManager per scene; other scripts reach it through instance. Each play method needs its
/// AudioSource set in the inspector or Play throws.
/// </summary>
public class SoundManager : MonoBehaviour
{
   
    public static SoundManager instance = null;
    public AudioSource lazerplayer, lazeralien, impact, buttonpressed, success, gameover;

    
    private void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);
    }

    /// <summary>
    /// A new Play call restarts a source that is still playing.
    /// </summary>
    public void LazerPlayer()
    {
        lazerplayer.Play();
    }
    public void LazerAlien()
    {
        lazeralien.Play();
    }
    public void Impact()
    {
        impact.Play();
    }
    public void ButtonPressed()
    {
        buttonpressed.Play();
    }
    public void Success()
    {
        success.Play();
    }
    public void GameOver()
    {
        gameover.Play();
    }

}
