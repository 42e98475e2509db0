/*
 * Checks the controls and settings: the turret cycle by ChooseTurret, Fire2 and gaze at a marker,
 * turning the rig by axis and scroll wheel, the five sliders and how they are saved and clamped,
 * head turning from phone tilt, and the pause, window and exit buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests : Play
{
    /// <summary>
    /// Finds a slider by its object name among all sliders, or null when none matches.
    /// </summary>
    static Slider Slider(string name) => Engine.All<Slider>().Find(s => s.name == name);

    [Fact]
    public void TurretsChangeByButtonFire2AndAMarkerTurnWithTheAxisAndSwitchToControllerMode()
    {
        Load(1);
        Transform rig = GameObject.Find("TurretRig").transform;
        Engine.Click("ChooseTurret");
        // Top is the first turret, so one click moves to below: the rig drops to (0, -4, 3), the
        // below marker is hidden and the top one shows.
        Assert.Equal(("below", "below turret", new Vector3(0, -4, 3)), (Shows("Turret"), Shows("TurretController"), rig.localPosition));
        Assert.Null(GameObject.Find("BelowTurret"));
        Assert.NotNull(GameObject.Find("TopTurret"));
        Input.SetButton("Fire2", true);
        Engine.Run(0.5f);
        Input.SetButton("Fire2", false);
        Assert.Equal("front", Shows("Turret"));
        // Eighty frames of gazing at the shown marker select it, switching to top with the button
        // sound.
        for (int i = 0; i < 80; i++)
        {
            Scenes.Look("TurretPosition");
            Engine.Frame();
        }
        Assert.Equal(("top", true), (Shows("Turret"), SoundManager.instance.buttonpressed.isPlaying));
        Input.SetAxis("Horizontal", 1);
        Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Engine.Frame();
        // One frame of Horizontal 1 and one of scroll wheel 0.1 together leave the rig at 11
        // degrees about y.
        Assert.Equal(11, rig.localRotation.eulerAngles.y, 3);
        Engine.Click("ChooseControlMode");
        Assert.Equal(0, Tagged("TurretPosition"));
        // Controller mode hides the turret markers and sets the ControlMode label's green channel
        // to full.
        Assert.Equal(255, Label("ControlMode").color.g);
    }

    [Fact]
    public void TheTurretCycleWrapsFromRearBackToTop()
    {
        Load(1);
        for (int i = 0; i < 4; i++)
        {
            Engine.Click("ChooseTurret");
        }
        // From top, four clicks go below, front, rear and back to top at (0, 4, 3), where the rear
        // marker shows and the top one is hidden.
        Assert.Equal(("top", new Vector3(0, 4, 3)), (Shows("Turret"), GameObject.Find("TurretRig").transform.localPosition));
        Assert.NotNull(GameObject.Find("RearTurret"));
        Assert.Null(GameObject.Find("TopTurret"));
    }

    [Fact]
    public void SlidersApplyAtOnceAreSavedAndComeBackClampedOnTheNextLoad()
    {
        Load(1);
        Slider("head").value = 0.5f;
        Slider("control").value = 360;
        Slider("stereo").value = 2;
        Slider("text").value = 5;
        Slider("fov").value = 200;
        // Changes apply at once, with no reload: fov sets the eye cameras and stereo turns the
        // eyes 2 degrees apart each way.
        Assert.Equal(200, GameObject.Find("RightEye").GetComponent<Camera>().fieldOfView);
        Assert.Equal(2, GameObject.Find("LeftEye").transform.localRotation.eulerAngles.y, 3);
        Assert.Equal(358, GameObject.Find("RightEye").transform.localRotation.eulerAngles.y, 3);
        Assert.Equal(5, GameObject.Find("Canvas").GetComponent<CanvasScaler>().dynamicPixelsPerUnit);
        Input.acceleration = new Vector3(0.25f, 0, 0);
        Engine.Run(1);
        // 0.25 g at 360 degrees per g is 90 degrees, reached slowly through the wide head filter.
        Assert.InRange(GameObject.Find("Head").transform.localRotation.eulerAngles.y, 75, 80);
        Engine.Click("Exit");
        Engine.Frame();
        Load(1);
        // fov comes back as 120 because 200 is above its bound; the other values were in range.
        Assert.Equal((0.5f, 360f, 2f, 5f, 120f), (Slider("head").value, Slider("control").value, Slider("stereo").value, Slider("text").value, Slider("fov").value));
        Assert.Equal(120, GameObject.Find("LeftEye").GetComponent<Camera>().fieldOfView);
    }

    [Theory]
    [InlineData("head", 0.05f, 1f)]
    [InlineData("control", 180f, 720f)]
    [InlineData("stereo", 0.1f, 5f)]
    [InlineData("text", 0.7f, 10f)]
    [InlineData("fov", 60f, 120f)]
    public void EachSliderIsClampedAtBothEndsWhenReadBack(string name, float low, float high)
    {
        // -1 lies below and 1000 above every slider's range, so each read-back lands on its bound.
        PlayerPrefs.SetFloat(name, -1);
        Load(1);
        Assert.Equal(low, Slider(name).value);
        PlayerPrefs.SetFloat(name, 1000);
        Load(1);
        Assert.Equal(high, Slider(name).value);
    }

    [Fact]
    public void TiltingThePhoneTurnsTheHead()
    {
        Load(1);
        Input.acceleration = new Vector3(0.5f, 0, -0.3f);
        Engine.Run(1);
        Vector3 angles = GameObject.Find("Head").transform.localRotation.eulerAngles;
        Assert.Equal((30f, 90f), (System.MathF.Round(angles.x, 2), System.MathF.Round(angles.y, 2)));
    }

    [Fact]
    public void PauseStopsTimeAndSoundTheWindowsOpenAndCloseAndExitGoesToTheMenu()
    {
        Load(1);
        // The settings and setup info windows are open at load and keep sound paused until both
        // are closed.
        Assert.True(AudioListener.pause);
        Assert.NotNull(Label("SetupInfoText"));
        Engine.Click("CloseSettingsWindow");
        Engine.Click("CloseSetupInfoWindow");
        Assert.Equal((false, null, null), (AudioListener.pause, GameObject.Find("SettingsWindow"), Label("SetupInfoText")));
        Engine.Click("Pause");
        Assert.Equal(("paused", 0f, true), (Shows("PauseButton"), Time.timeScale, AudioListener.pause));
        Assert.NotNull(GameObject.Find("PauseImage"));
        Engine.Run(5);
        // Five seconds at time scale 0 spawn nothing beyond the first asteroid.
        Assert.Equal(1, Tagged("Asteroid"));
        Engine.Click("Pause");
        Assert.Equal(("pause", 1f, false), (Shows("PauseButton"), Time.timeScale, AudioListener.pause));
        Assert.Null(GameObject.Find("PauseImage"));
        Engine.Click("SettingsWindow");
        Assert.Equal((true, true), (AudioListener.pause, GameObject.Find("SettingsWindow") != null));
        Engine.Click("Exit");
        Engine.Run(0.05f);
        Assert.Equal("menu", Shows("MenuButton"));
    }
}
