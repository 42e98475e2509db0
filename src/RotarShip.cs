/*
 * Turns the object about x and y at 6 and 9 degrees per second.
 */
using UnityEngine;

public class RotarShip : MonoBehaviour
{
   
    private float speed = 0.2f;

    void LateUpdate ()
    {
        this.transform.Rotate(new Vector3(30, 45, 0) * Time.deltaTime * speed);
    }
}
