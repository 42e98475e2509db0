/*
 * Turns the object about x and y at 1.5 and 2.25 degrees per second.
 */
using UnityEngine;

public class RotateShip : MonoBehaviour
{

    float speed = 0.05f;

    void LateUpdate()
    {
        this.transform.Rotate(new Vector3(30, 45, 0) * Time.deltaTime * speed);
    }
}
