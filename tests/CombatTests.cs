/*
 * Checks combat through the Play helpers: each test loads the scene, drives frames with Engine.Run
 * or Engine.Frame, and reads back counts of cloned hit particles and explosions, tagged objects
 * and label texts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
    [Fact]
    public void GazeFiresAtMostEveryTenthOfASecondAndTenHitsOfOneDamageKillAnAsteroid()
    {
        Load(1);
        Scenes.Look("Asteroid");
        Engine.Run(0.5f);
        // Half a second at one shot per tenth of a second gives 4 or 5 hits, depending on frame
        // timing.
        Assert.InRange(Count("HitParticle(Clone)"), 4, 5);
        while (Count("HitParticle(Clone)") < 9)
        {
            Engine.Frame();
        }
        Assert.Equal(1, Tagged("Asteroid"));
        // The tenth hit comes within the next tenth of a second and removes the only asteroid,
        // scoring 1 of 10.
        Engine.Run(0.1f);
        Assert.Equal((10, 0, "asteroids 1/10"), (Count("HitParticle(Clone)"), Tagged("Asteroid"), Shows("Score")));
    }

    [Fact]
    public void TheShootGunButtonFiresAndInControllerModeFire1FiresWhileHeld()
    {
        Load(1);
        AudioSource gun = GameObject.Find("Camera").GetComponent<AudioSource>();
        Engine.Run(0.5f);
        Assert.False(gun.isPlaying);
        Engine.Click("ShootGun");
        Engine.Frame();
        Assert.True(gun.isPlaying);
        Engine.Click("ChooseControlMode");
        Scenes.Look("Asteroid");
        Engine.Run(1);
        Assert.Equal(0, Count("HitParticle(Clone)"));
        Input.SetButton("Fire1", true);
        Engine.Run(0.5f);
        Assert.InRange(Count("HitParticle(Clone)"), 4, 5);
        int hits = Count("HitParticle(Clone)");
        Input.SetButton("Fire1", false);
        Engine.Run(0.5f);
        Assert.Equal(hits, Count("HitParticle(Clone)"));
    }

    [Fact]
    public void AKilledAlienShipExplodesWithASoundAndScoresByItsTag()
    {
        var points = new Dictionary<string, int> { ["CommandShip"] = 1000, ["Fighter"] = 500, ["Bomber"] = 250 };
        Saved(2, 0);
        Load(1);
        Engine.Run(10);
        GameObject[] aliens = Aliens();
        // Nine damage must leave the ship alive after a frame; Kill then finishes all ten ships.
        aliens[0].GetComponent<EnemyHealth>().TakeDamage(9);
        Engine.Frame();
        Assert.True(aliens[0] != null);
        foreach (GameObject alien in aliens)
        {
            Kill(alien);
        }
        Assert.All(aliens, alien => Assert.True(alien == null));
        Assert.Equal(10, Count("Explosion(Clone)"));
        Assert.True(SoundManager.instance.success.isPlaying);
        // The score is the sum of each ship's tag points, so a CommandShip and nine Bombers, say,
        // would give 1000 + 9 × 250 = 3250.
        Assert.Equal($"score {aliens.Sum(alien => points[alien.tag])}/100,000", Shows("Score"));
    }

    [Fact]
    public void ACloneCosts10000WithAWarningClearedTenSecondsLaterAndTheScoreStaysAtOrAboveZero()
    {
        Saved(2, 15000);
        Load(1);
        Engine.Frame();
        Kill(GameObject.FindGameObjectWithTag("CloneShip"));
        // 15,000 less the 10,000 clone penalty leaves 5,000.
        Assert.Equal(("score 5000/100,000", "-10,000 points! - don't shoot your own ships!"), (Shows("Score"), Shows("Info")));
        Engine.Run(9.9f);
        Assert.Equal("-10,000 points! - don't shoot your own ships!", Shows("Info"));
        Engine.Run(0.2f);
        Assert.Equal("", Shows("Info"));
        // A second penalty would take 5,000 to -5,000, so the score stops at 0.
        Kill(GameObject.FindGameObjectWithTag("CloneShip"));
        Assert.Equal("score 0/100,000", Shows("Score"));
    }

    [Fact]
    public void TwoHitsInOneFrameOnADyingEnemyScoreOnce()
    {
        Load(1);
        Engine.Frame();
        EnemyHealth asteroid = GameObject.FindGameObjectWithTag("Asteroid").GetComponent<EnemyHealth>();
        asteroid.TakeDamage(10);
        // This hit reaches an asteroid already at zero health before it is removed at frame end,
        // and must not count it again.
        asteroid.TakeDamage(1);
        Engine.Frame();
        Assert.Equal("asteroids 1/10", Shows("Score"));
    }
}
