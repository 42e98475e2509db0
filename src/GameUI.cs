/*
 * Drives the in-game UI: a pause toggle that freezes time and audio, the setup-info and settings
 * windows, and a return to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : MonoBehaviour 
{
	bool pausebutton;
	public Text pauseButtonText;
	public GameObject pauseImage;

	public GameObject setupInfoWindow;
	public GameObject settingsWindow;

	/// <summary>
	/// Time and audio are reset on entry because a pause left active before a scene change would
	/// otherwise carry over.
	/// </summary>
	void Awake()
	{				
		Time.timeScale = 1;
		AudioListener.pause = false;
		pauseImage.gameObject.SetActive (false);
		pauseButtonText.color = new Color32 (120, 120, 120, 255);

		setupInfoWindow.gameObject.SetActive (true);
		// Opening settings also pauses audio, so the scene starts silent until CloseSettingsWindow
		// runs.
		SettingsWindow ();
	}

	public void Pause()
	{
		// The pausebutton flag alternates each call; both branches must set timeScale, audio,
		// label and overlay together so they stay in step.
		if (pausebutton == false) 
		{
			Time.timeScale = 0;
			pausebutton = true;
			AudioListener.pause = true;
			pauseButtonText.text = "paused";
			pauseButtonText.color = new Color32 (150, 0, 0, 255);
			pauseImage.gameObject.SetActive (true);
		} 
		else 
		{
			Time.timeScale = 1;
			pausebutton = false;
			AudioListener.pause = false;
			pauseButtonText.text = "pause";
			pauseButtonText.color = new Color32 (120, 120, 120, 255);
			pauseImage.gameObject.SetActive (false);
		}
	}

	public void CloseSetupInfoWindow()
	{
		setupInfoWindow.gameObject.SetActive (false);
	}

	public void SettingsWindow()
	{
		AudioListener.pause = true;
		settingsWindow.gameObject.SetActive (true);
	}
	public void CloseSettingsWindow()
	{
		AudioListener.pause = false;
		settingsWindow.gameObject.SetActive (false);
	}

	public void Exit()
	{
		SceneManager.LoadScene (0);
	}

}
