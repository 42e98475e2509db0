/*
 * Plays the game scene, scene 1, and checks alien fire, shield loss, game over with its reload,
 * spawners, and what happens when objects touch the ship. Tests that need particular enemies save
 * a level before loading.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests : Play
{
    /// <summary>
    /// Yields the first alien beam that is switched on, or null while no alien fires.
    /// </summary>
    static LineRenderer Beam() => Aliens().Select(a => a.GetComponent<LineRenderer>()).FirstOrDefault(l => l.enabled);

    [Fact]
    public void AliensFlyTurnToThePlayerAndShootAfterTenSecondsCostingTwoShieldAHit()
    {
        Saved(2, 0);
        Load(1);
        Vector3 start = Aliens()[0].transform.position;
        // Stepping frames stops at 60 s of game time, so a missing shot fails the asserts instead
        // of looping forever.
        while (Beam() == null && Time.time < 60)
        {
            Engine.Frame();
        }
        LineRenderer beam = Beam();
        Assert.True(Time.time > 10);
        Assert.NotEqual(start, Aliens()[0].transform.position);
        // The beam starts at the firing alien's own position.
        Assert.Equal(beam.transform.position, beam.GetPosition(0));
        Engine.Run(0.15f);
        Assert.True(beam.enabled);
        // The beam is still on at 0.15 s and off by 0.25 s.
        Engine.Run(0.1f);
        Assert.False(beam.enabled);
        Engine.Run(30);
        int hits = Count("AlienHit(Clone)");
        Assert.True(hits > 0);
        // Every AlienHit clone counts as one hit costing 2 points of shield, so three hits would
        // show "shield 94%".
        Assert.Equal($"shield {100 - 2 * hits}%", Shows("Shield"));
    }

    [Fact]
    public void BelowTenTheShieldTurnsRedAndAtZeroTheGameIsOverAndReloadsTenSecondsLater()
    {
        Load(1);
        // Ninety damage from 100 leaves "shield 10%" with a red channel of 50. Two more leave 8,
        // below ten, where the red channel becomes 150.
        PlayerManager.instance.PlayerShield(90);
        Assert.Equal(("shield 10%", 50), (Shows("Shield"), Label("Shield").color.r));
        PlayerManager.instance.PlayerShield(2);
        Assert.Equal(("shield 8%", 150), (Shows("Shield"), Label("Shield").color.r));
        PlayerManager.instance.PlayerShield(8);
        Assert.Equal(("shield 0%", "game over - your shield was destroyed!"), (Shows("Shield"), Shows("Info")));
        Assert.Null(GameObject.Find("ShipModel"));
        Assert.Equal(1, Count("ShipExplosion(Clone)"));
        Assert.True(SoundManager.instance.gameover.isPlaying);
        // Damage after zero spawns no second explosion.
        PlayerManager.instance.PlayerShield(2);
        Assert.Equal(1, Count("ShipExplosion(Clone)"));
        // About ten seconds after game over the scene reloads, with a full shield and the first
        // goal.
        Engine.Run(10.1f);
        Assert.Equal(("shield 100%", "shoot 10 asteroids"), (Shows("Shield"), Shows("Info")));
        Assert.NotNull(GameObject.Find("ShipModel"));
    }

    [Fact]
    public void OnceTheGameIsOverAliensNoLongerShootOrDamage()
    {
        Saved(2, 0);
        Load(1);
        // Forty seconds lets the aliens start firing. 100 damage then ends the game, and for 570
        // frames no beam shows and no hit is added.
        Engine.Run(40);
        PlayerManager.instance.PlayerShield(100);
        int hits = Count("AlienHit(Clone)");
        for (int i = 0; i < 570; i++)
        {
            Engine.Frame();
            Assert.Null(Beam());
        }
        Assert.Equal((hits, "shield 0%"), (Count("AlienHit(Clone)"), Shows("Shield")));
    }

    [Fact]
    public void SpawnersStopAtGameOver()
    {
        Saved(3, 0);
        Load(1);
        Engine.Run(1);
        PlayerManager.instance.PlayerShield(100);
        foreach (GameObject g in Aliens().Concat(GameObject.FindGameObjectsWithTag("Asteroid")).Concat(GameObject.FindGameObjectsWithTag("CloneShip")))
        {
            Object.Destroy(g);
        }
        // With everything removed at game over, 9.5 s pass without any asteroid, alien or clone
        // ship appearing.
        Engine.Run(9.5f);
        Assert.Equal((0, 0, 0), (Tagged("Asteroid"), Aliens().Length, Tagged("CloneShip")));
    }

    [Fact]
    public void WhatTouchesTheShipIsDestroyedExceptThePortalAndACloneExplodes()
    {
        Saved(3, 0);
        Load(1);
        GameObject asteroid = GameObject.FindGameObjectWithTag("Asteroid"), clone = GameObject.FindGameObjectWithTag("CloneShip");
        // Placed at z 12, the asteroid is gone after one frame and leaves one ShipHit effect.
        asteroid.transform.position = new Vector3(0, 0, 12);
        Engine.Frame();
        Assert.True(asteroid == null);
        Assert.Equal(1, Count("ShipHit(Clone)"));
        Assert.True(SoundManager.instance.impact.isPlaying);
        clone.transform.position = new Vector3(0, 0, -12);
        Engine.Frame();
        Assert.True(clone == null);
        Assert.Equal((2, 1), (Count("ShipHit(Clone)"), Count("CloneExplosion(Clone)")));
        // The portal moved onto the ship is still there after 0.5 s and adds no ShipHit.
        GameObject.FindGameObjectWithTag("Portal").transform.position = Vector3.zero;
        Engine.Run(0.5f);
        Assert.Equal((1, 2), (Tagged("Portal"), Count("ShipHit(Clone)")));
    }
}
