/*
 * Mirror of the left-eye camera: it sits at x = 0.1 and yaws by the negative stereo angle. It
 * reads and writes the same PlayerPrefs key, clamped to 0.1–5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CameraStereoRight : MonoBehaviour
{

    public Slider stereoSlider;
    float stereo = 0.1f;

    void Awake()
    {
        stereo = PlayerPrefs.GetFloat("stereo");

        if (stereo < 0.1f)
        {
            stereo = 0.1f;
        }
        if (stereo > 5f)
        {
            stereo = 5f;
        }

        stereoSlider.value = stereo;

        var pos = transform.localPosition;
        pos.x = 0.1f;
        transform.localPosition = pos;

        Vector3 rot = transform.localRotation.eulerAngles;
        // Negated so this camera turns the opposite way to the left-eye camera.
        rot.y = -stereo;
        transform.localRotation = Quaternion.Euler(rot);

      
    }

    void Start()
    {
        stereoSlider.onValueChanged.AddListener(delegate { ValueChangeStereoSlider(); });
    }

    void ValueChangeStereoSlider()
    {
        stereo = stereoSlider.value;
        PlayerPrefs.SetFloat("stereo", stereo);
        SetStereo();
    }

    void SetStereo()
    {

        Vector3 rot = transform.localRotation.eulerAngles;
        rot.y = -stereo;
        transform.localRotation = Quaternion.Euler(rot);
    }
}
