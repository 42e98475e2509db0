/*
 * Moves this object between four turret stations (top, below, front, rear) in a fixed cycle,
 * hiding the turret model at the current station and re-showing the one just left. It also toggles
 * a set of on-screen control objects and keeps a single static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurretManager : MonoBehaviour 
{
	int counter;

	public Text turretText;
	public Text turretControllerText;

	public GameObject frontTurret;
	public GameObject rearTurret;
	public GameObject topTurret;
	public GameObject belowTurret;

	bool controllerbutton;
	public Text controllerbuttonText;
	public GameObject[] nocontrols;

	public static TurretManager instance = null;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}

		// Only local y and z are set; x is kept. Top station is y 4, z 3.
		Vector3 temppos = transform.localPosition;
		temppos.y = 4;
		temppos.z = 3;
		transform.localPosition = temppos;
		Vector3 tempeuler = (transform.localRotation.eulerAngles);
		// Yaw is zeroed here but not by ChooseTurret, so later station changes keep the current
		// turn.
		tempeuler.y = 0;
		transform.localRotation = Quaternion.Euler(tempeuler);

		turretText.text = "top";
		turretControllerText.text = "top turret";
		// Starting at the top station, so its model is hidden; ChooseTurret re-shows it on the
		// first switch.
		topTurret.SetActive (false);
		controllerbuttonText.color = new Color32(225, 0, 0, 150);

		// With controllerbutton false the nocontrols objects are active, matching the first branch
		// of ChooseControlMode.
		foreach (GameObject nocontrol in nocontrols) 
		{
			nocontrol.SetActive (true);
		}
	}

	public void ChooseControlMode()
	{
		// Each call flips the flag: true hides the nocontrols objects with a green label, false
		// shows them with a red one.
		if (controllerbutton == false) 
		{
			controllerbutton = true;
			controllerbuttonText.color = new Color32(0, 255, 0, 150);
			foreach (GameObject nocontrol in nocontrols) 
			{
				nocontrol.SetActive (false);
			}
		}
		else
		{
			controllerbutton = false;
			controllerbuttonText.color = new Color32(225, 0, 0, 150); 
			foreach (GameObject nocontrol in nocontrols) 
			{
				nocontrol.SetActive (true);
			}
		}
	}

	void LateUpdate()
	{
		// The Fire2 button advances the station one step per press and plays a button sound.
		if(Input.GetButtonDown("Fire2"))
		{
			ChooseTurret();
			SoundManager.instance.ButtonPressed();
		}
	}

	public void ChooseTurret()
	{
		// counter runs 1 below, 2 front, 3 rear; the fourth press makes it 4, which resets it to 0
		// and returns to top.
		counter++; 

		if (counter == 1) 
		{
			Vector3 temppos = transform.localPosition;
			temppos.y = -4;
			temppos.z = 3;
			transform.localPosition = temppos;
			turretText.text = "below";
			turretControllerText.text = "below turret";
			topTurret.SetActive (true);
			belowTurret.SetActive (false);
		}
		if (counter == 2) 
		{
			Vector3 temppos = transform.localPosition;
			temppos.y = -0.5f;
			temppos.z = 10;
			transform.localPosition = temppos;
			turretText.text = "front";
			turretControllerText.text = "front turret";
			belowTurret.SetActive (true);
			frontTurret.SetActive (false);
		}
		if (counter == 3) 
		{
			Vector3 temppos = transform.localPosition;
			temppos.y = 1;
			temppos.z = -12;
			transform.localPosition = temppos;
			turretText.text = "rear";
			turretControllerText.text = "rear turret";
			frontTurret.SetActive (true);
			rearTurret.SetActive (false);
		}
		if (counter > 3) 
		{
			// Resetting to 0 means the next press yields 1 again, keeping the cycle at four
			// stations.
			counter = 0; 
			Vector3 temppos = transform.localPosition;
			temppos.y = 4;
			temppos.z = 3;
			transform.localPosition = temppos;
			turretText.text = "top";
			turretControllerText.text = "top turret";
			rearTurret.SetActive (true);
			topTurret.SetActive (false);
		}
	}
}
