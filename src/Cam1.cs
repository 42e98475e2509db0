/*
 * Turns device tilt into camera rotation. Each frame Update smooths Input.acceleration with a
 * low-pass filter, and Move maps the smoothed z to pitch and x to yaw. The head slider sets the
 * filter width and the control slider sets the yaw gain; both values are clamped on load and saved
 * to PlayerPrefs when changed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Cam1 : MonoBehaviour
{

    private float LowPassFilterFactor;
    public Slider headSlider;
    Vector3 angle;
    Vector3 tempAngle;
    public Slider controlSlider;

    float AccellerometerUpdateInterval = 1.0f / 60.0f;
    float LowPassKernalWidthInSeconds = 0.05f;

    Vector3 lowPassValue = Vector3.zero;
    float head = 0.05f;
    float control = 180f;

    void Awake()
    {
        // GetFloat returns 0 when the key is missing, so a first run is clamped up to the 0.05
        // minimum.
        head = PlayerPrefs.GetFloat("head");

        if (head < 0.05f)
        {
            head = 0.05f;
        }
        if (head > 1f)
        {
            head = 1f;
        }

        headSlider.value = head;
        LowPassKernalWidthInSeconds = head;

        control = PlayerPrefs.GetFloat("control");

        if (control < 180f)
        {
            control = 180f;
        }
        if (control > 720f)
        {
            control = 720f;
        }
        controlSlider.value = control;


    }

    void Start()
    {
        lowPassValue = Input.acceleration;
        // The factor is (1/60) divided by the width: a width of 0.05 gives about 0.33 per frame
        // and a width of 1 gives about 0.017, so a larger head value tracks more slowly and
        // smoothly.
        LowPassFilterFactor = AccellerometerUpdateInterval / LowPassKernalWidthInSeconds;
        headSlider.onValueChanged.AddListener(delegate { ValueChangeHeadSlider(); });
        controlSlider.onValueChanged.AddListener(delegate { ValueChangeControlSlider(); });
    }

    void ValueChangeHeadSlider()
    {
        head = headSlider.value;
        PlayerPrefs.SetFloat("head", head);
        LowPassKernalWidthInSeconds = head;
        LowPassFilterFactor = AccellerometerUpdateInterval / LowPassKernalWidthInSeconds;
        
    }

    void ValueChangeControlSlider()
    {
        control = controlSlider.value;
        PlayerPrefs.SetFloat("control", control);
    }

    private void LowPassFilterAccellerometer()
    {
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
    }

    void Move()
    {
        angle.x = lowPassValue.z * -100f;
        // For example, a sideways tilt of 0.5 with control at 180 gives 90 degrees of yaw.
        angle.y = lowPassValue.x * control;
        // With t at 1, both Slerp and Lerp return their target, so the rotation is set straight to
        // the new angles.
        tempAngle = Vector3.Slerp(tempAngle, angle, 1.0f);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(tempAngle), 1.0f);

    }

    // Update is called once per frame
    void Update()
    {
        LowPassFilterAccellerometer();

        Move();
    }
}
