/*
 * Runs the start menu: loads saved progress, shows level and score, toggles menu, instructions and
 * reset windows, and shows a rewarded video ad roughly every 2–3 minutes and when play starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class StartUI : MonoBehaviour 
{
	public GameObject instructionsWindow;
	public GameObject menuWindow;

	bool menubutton;
	public Text menubuttonText;

	public GameObject resetwindow;

	public Text levelText;
	float level = 1;
	float score;
	public Text scoreText;

	int timer;
	int randomtime = 120;

	void Awake()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;

		menubuttonText.color = new Color32 (54, 58, 66, 255);
		instructionsWindow.gameObject.SetActive (false);
		menuWindow.gameObject.SetActive (false);
		resetwindow.gameObject.SetActive (false);
	}

	void Start()
	{
		// Load must run before reading level and score so they reflect saved data.
		GameControl.control.Load ();
		level = GameControl.control.level;
		// A reset stores level 0, so the next load lands here, is raised to 1 and saved back.
		if (level < 1)
		{
			level = 1;
			GameControl.control.level = 1;
			GameControl.control.Save ();
		}
		levelText.text = "level " + level + "/3";
		score = GameControl.control.score;
		scoreText.text = "score " + score;
		// Level 1 hides the score, level 2 shows it against 100,000, and any other level keeps the
		// plain "score" text set above.
		if (level == 1)
		{
			scoreText.text = string.Empty;
		}
		if (level == 2)
		{
			scoreText.text = "score " + score + "/100,000";
		}

		// Integer Random.Range excludes its upper bound, so the interval is 120 to 179 seconds.
		randomtime = Random.Range (120, 180);

		StartCoroutine ("CoAdTimer");
	}

	//ads
	IEnumerator CoAdTimer()
	{
		while (true) 
		{
			// timer counts one-second ticks; with randomtime 150 the ad is tried once timer
			// reaches 151, then the count restarts with a new interval.
			timer++;
			if (timer > randomtime) 
			{
				AdTimer ();
				timer = 0;
				randomtime = Random.Range (120, 180);
				Debug.Log("new randomtime " + randomtime);
			}
			yield return new WaitForSeconds (1);
		}
	}

	void AdTimer()
	{
		ShowRewardedAd ();
	}

	public void ShowRewardedAd()
	{
		// If no rewarded video is ready, nothing is shown and the call returns silently.
		if (Advertisement.IsReady("rewardedVideo"))
		{
		var options = new ShowOptions {resultCallback = HandleShowResult};
		Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		// Every outcome currently leaves game state unchanged.
		switch (result)
		{
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	//open new scene
	public void PlayVR()
	{
		// The ad is requested before the scene load, so it only appears if already ready.
		AdTimer ();
		SceneManager.LoadScene (1);
	}

	public void RateApp()
	{
		Application.OpenURL ("market://details?id=com.example.spacegame");
	}

	public void Quit()
	{
		Application.Quit ();
	}

	public void InstructionsOpen()
	{
		instructionsWindow.gameObject.SetActive (true);
	}

	public void InstructionsClose()
	{
		instructionsWindow.gameObject.SetActive (false);
	}

	public void Menu()
	{
		// The menubutton flag alternates each call; window visibility and label colour are
		// switched together.
		if (menubutton == false) 
		{
			menubutton = true;
			menuWindow.gameObject.SetActive (true);
			menubuttonText.color = new Color32 (255, 255, 255, 150);
		}
		else
		{
			menubutton = false;
			menuWindow.gameObject.SetActive (false);
			menubuttonText.color = new Color32 (54, 58, 66, 255);
		}
	}

	public void ResetWindow()
	{
		resetwindow.gameObject.SetActive (true);
	}

	public void ResetYes()
	{
		GameControl.control.level = 0;
		GameControl.control.score = 0;
		GameControl.control.Save ();
		// Clearing PlayerPrefs and reloading scene 0 reruns Start, which turns the stored level 0
		// into level 1.
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene (0);
	}

	public void ResetNo()
	{
		resetwindow.gameObject.SetActive (false);
	}
}
