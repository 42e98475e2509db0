/*
 * Spins the object slowly about its y axis at 2.25 degrees per second.
 */
using UnityEngine;

public class Rotar : MonoBehaviour
{
    private float speed = 0.05f;

    void LateUpdate()
    {
        this.transform.Rotate(new Vector3(0, 45, 0) * Time.deltaTime * speed);
    }
}
