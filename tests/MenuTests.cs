/*
 * Drives the menu scene, scene 0, through the Play base, which gives every test a fresh engine,
 * random numbers seeded with 7 and its own data folder. Each test checks what the player sees
 * after clicks and simulated time. Progress is written with Saved before Load, so the scene's
 * scripts find it when they start. Output must be captured before the action whose console text it
 * checks, because it takes over console output only from then on.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheMenuShowsProgressOpensItsWindowsResetsRatesQuitsAndPlays()
    {
        Saved(2, 500);
        Load(0);
        // A saved level 2 and score 500 show as "level 2/3" and "score 500/100,000".
        Assert.Equal(("level 2/3", "score 500/100,000"), (Shows("Level"), Shows("Score")));
        Engine.Click("Menu");
        Assert.Equal(255, Label("MenuButton").color.r);
        Engine.Click("InstructionsOpen");
        Engine.Click("ResetWindow");
        // The three windows' texts are found together after all three clicks, so opening one does
        // not remove another.
        Assert.All(new[] { "MenuText", "InstructionsText", "ResetText" }, name => Assert.NotNull(Label(name)));
        // A preference unrelated to progress is set here, so the later check that it reads 0 shows
        // that the reset clears it too.
        PlayerPrefs.SetFloat("fov", 90);
        Engine.Click("ResetYes");
        // A twentieth of a second of frames runs before the checks, so that the reset has played
        // out.
        Engine.Run(0.05f);
        Assert.Equal(("level 1/3", "", 0f), (Shows("Level"), Shows("Score"), PlayerPrefs.GetFloat("fov")));
        Assert.Null(Label("MenuText"));
        StringWriter output = Output();
        Engine.Click("RateApp");
        // The rating button writes a store link to the console, which the captured output makes
        // visible.
        Assert.Contains("market://details?id=com.example.spacegame", output.ToString());
        Engine.Click("Quit");
        // Quitting only raises the engine's flag, so the test can carry on and press PlayVR.
        Assert.True(Engine.Quitting);
        Engine.Click("PlayVR");
        Engine.Run(0.05f);
        Assert.Equal("shoot 10 asteroids", Shows("Info"));
    }

    [Theory, InlineData(0), InlineData(1)]
    public void AStoredLevelBelowOneIsRaisedToOneAndSaved(int scene)
    {
        // A saved level of 0 becomes "level 1/3" on screen and "level":1 in the file, in both the
        // menu scene and the game scene.
        Saved(0, 0);
        Load(scene);
        Assert.Equal("level 1/3", Shows("Level"));
        Assert.Contains("\"level\":1", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void ARewardedAdIsAskedForEvery120To179SecondsAndOnPlay()
    {
        StringWriter output = Output();
        Load(0);
        // At 119 s no request has failed yet, and by 180 s exactly one has, which places the timed
        // request between 120 and 179 s.
        Engine.Run(119);
        Assert.DoesNotContain("not ready", output.ToString());
        Engine.Run(61);
        // Splitting on the message gives one more piece than it has occurrences, hence the minus
        // one.
        Assert.Equal(1, output.ToString().Split("ad rewardedVideo: not ready").Length - 1);
        Engine.Click("PlayVR");
        // Pressing PlayVR asks for the ad once more, bringing the count to two.
        Assert.Equal(2, output.ToString().Split("ad rewardedVideo: not ready").Length - 1);
    }

    [Fact]
    public void AfterFiveSecondsTheSplashShipFiresAtThePortalEveryTwoToFiveSeconds()
    {
        Load(0);
        LineRenderer beam = GameObject.Find("SplashShip").GetComponent<LineRenderer>();
        // The first shot falls between 4.9 s and 5.05 s. The beam then reaches z 170 to two
        // decimals and plays the impact sound.
        Engine.Run(4.9f);
        Assert.Equal(0, Count("LazerParticle(Clone)"));
        Engine.Run(0.15f);
        Assert.Equal(1, Count("LazerParticle(Clone)"));
        Assert.True(beam.enabled);
        Assert.Equal(170, beam.GetPosition(1).z, 2);
        Assert.True(SoundManager.instance.impact.isPlaying);
        // By 6.95 s the beam is off, and by 10.05 s a second particle exists, 2 to 5 s after the
        // first.
        Engine.Run(1.9f);
        Assert.Equal(1, Count("LazerParticle(Clone)"));
        Assert.False(beam.enabled);
        Engine.Run(3.1f);
        Assert.Equal(2, Count("LazerParticle(Clone)"));
        Assert.True(GameObject.Find("Planet").transform.rotation.eulerAngles.y > 0);
        Assert.True(GameObject.Find("Portal").transform.rotation.eulerAngles.y > 0);
        Assert.True(GameObject.Find("Cruiser").transform.rotation.eulerAngles.x > 0);
        Transform camera = GameObject.Find("MenuCamera").transform;
        // A dot product above 0.9999 means that the camera looks almost straight at the origin.
        Assert.True(Vector3.Dot(camera.forward, -camera.position.normalized) > 0.9999f);
    }

    [Fact]
    public void TheSplashShipFiresAgainAfterAShotThatHitsSomethingElse()
    {
        Load(0);
        var rock = new GameObject("Rock");
        // A 5-radius sphere at z 100 stands in the first shot's path. The test expects one
        // particle clone at 10.1 s, after the rock was removed.
        rock.transform.position = new Vector3(0, 0, 100);
        rock.AddComponent<SphereCollider>().radius = 5;
        Engine.Run(5.1f);
        Object.Destroy(rock);
        Engine.Run(5);
        Assert.Equal(1, Count("LazerParticle(Clone)"));
    }
}
