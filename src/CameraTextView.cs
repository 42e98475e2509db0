/*
 * Controls how sharp the canvas text renders. The saved text value, clamped to 0.7–10 and shown on
 * the slider, becomes the CanvasScaler's dynamicPixelsPerUnit. Each slider change saves the value
 * and applies it again through ChooseView.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CameraTextView : MonoBehaviour 
{
    CanvasScaler can;
    public Slider textSlider;
    float text = 0.7f;

    void Awake()
    {
        text = PlayerPrefs.GetFloat("text");

        if (text < 0.7f)
        {
            text = 0.7f;
        }
        if (text > 10f)
        {
            text = 10f;
        }

        textSlider.value = text;

        can = GetComponent<CanvasScaler>();
        can.dynamicPixelsPerUnit = text;

    }

    void Start()
    {
        textSlider.onValueChanged.AddListener(delegate { ValueChangeTextSlider(); });
    }

    void ValueChangeTextSlider()
    {

        text = textSlider.value;
        PlayerPrefs.SetFloat("text", text);
        ChooseView();

    }


    void ChooseView()
    {
        can.dynamicPixelsPerUnit = text;
    }
}
