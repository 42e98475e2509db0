/*
 * Applies one field of view to every camera in the array. At Awake the saved fov, clamped to
 * 60–120, is pushed to the slider and the cameras; each slider change stores it in PlayerPrefs and
 * applies it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CameraViewVR : MonoBehaviour
{
    public Camera[] cameras;
    public Slider fovSlider;
    float fov = 60f;

    void Awake()
    {
        fov = PlayerPrefs.GetFloat("fov");

        if (fov < 60f)
        {
            fov = 60f;
        }
        if (fov > 120f)
        {
            fov = 120f;
        }

        fovSlider.value = fov;


        foreach (Camera c in cameras)
        {
            c.fieldOfView = fov;
        }
    }

    void Start()
    {
        fovSlider.onValueChanged.AddListener(delegate { ValueChangeFOVSlider(); });
    }

    void ValueChangeFOVSlider()
    {
        fov = fovSlider.value;
        PlayerPrefs.SetFloat("fov", fov);
        ChooseView();
    }

    void ChooseView()
    {
        foreach (Camera c in cameras)
        {
            c.fieldOfView = fov;
        }
    }

}
