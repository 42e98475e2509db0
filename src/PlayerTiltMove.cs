/*
 * Flies the object through repeated cycles: pick a random point, turn toward it for about 11
 * seconds, then glide until within 5 units.
 */
using UnityEngine;
using System.Collections;

public class PlayerTiltMove : MonoBehaviour {

	Vector3 target;
	int timer;
	bool turn;
	float smoothing = 0.1f;
	float distance = 750;

	void Start () 
	{
		GenerateNewPosition();
	}

	void GenerateNewPosition()
	{
		distance = Random.Range (750f, 1000f);
		target = Random.onUnitSphere * distance;
		smoothing = Random.Range (0.1f, 0.2f);
		// CoTimer is started first because it sets turn to true before its first yield;
		// CoLookAtTarget would otherwise see false and skip turning.
		StartCoroutine ("CoTimer");
		StartCoroutine ("CoLookAtTarget");
		}

	IEnumerator CoMove()
	{
		while (Vector3.Distance(this.transform.position, target) > 5) 
		{
			// Lerp covers a fraction smoothing × deltaTime of the remaining gap each frame, e.g.
			// 0.1 × 0.02 = 0.2%, so motion slows near the target.
			this.transform.position = Vector3.Lerp(this.transform.position, target, smoothing * Time.deltaTime);
			yield return null;
		}
		GenerateNewPosition();
	}

	IEnumerator CoTimer()
	{
		// Eleven one-second ticks, then timer and turn reset so the next cycle starts from zero.
		while(timer < 11)
		{
			timer++;
			turn = true;
			yield return new WaitForSeconds(1);
		}
		timer = 0;
		turn = false;
	}

	IEnumerator CoLookAtTarget()
	{
		while (turn) 
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target - transform.position), Time.deltaTime * smoothing);
			yield return null;
			}
			StartCoroutine ("CoMove");
	}

}
