using UnityEngine;

/// <summary>
/// LateUpdate runs after targets have moved this frame, so the view stays on the target's latest
/// position.
/// </summary>
public class CameraOther : MonoBehaviour {

    public Transform target;
	
	// Update is called once per frame
	void LateUpdate ()
    {
        transform.LookAt(target);
	}
}
