/*
 * Turns the object about its local Y axis from the horizontal input axis and the mouse wheel.
 */
using UnityEngine;

public class TurretMove : MonoBehaviour {

	float gamecontroller;
	float mousewheel;
	float speed = 100;

	void LateUpdate()
	{
		gamecontroller = Input.GetAxis ("Horizontal");
		if (gamecontroller != 0) 
		{
			// The axis value is used as degrees per frame, so full input turns 1 degree each
			// frame.
			transform.Rotate (0, gamecontroller, 0);
		}
		mousewheel = Input.GetAxis ("Mouse ScrollWheel");
		if (mousewheel != 0) 
		{
			// Wheel delta is scaled by 100, e.g. 0.1 turns 10 degrees.
			transform.Rotate (0, (mousewheel * speed), 0);
		}
	}

}
