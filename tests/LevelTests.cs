/*
 * Checks the three levels: what each shows and spawns at start, how spawners fill up, how each is
 * completed and saved to SaveFile, and the timed reload after; Saved sets the saved level and
 * score before Load.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Theory]
    [InlineData(1, "shoot 10 asteroids", "asteroids 0/10", "", 1, 0, 0)]
    [InlineData(2, "score 100,000", "score 0/100,000", "", 0, 1, 1)]
    [InlineData(3, "destroy the alien space portal", "score 0", "portal 1000", 1, 1, 1)]
    public void EachLevelStartsWithItsTextsSpawnersAndPortal(int level, string info, string score, string portal, int asteroids, int aliens, int clones)
    {
        Saved(level, 0);
        Load(1);
        Assert.Equal(($"level {level}/3", info, score, portal), (Shows("Level"), Shows("Info"), Shows("Score"), Shows("PortalHealth")));
        Assert.Equal((asteroids, aliens, clones), (Tagged("Asteroid"), Aliens().Length, Tagged("CloneShip")));
        // Only level 3 has a portal.
        Assert.Equal(level == 3, Tagged("Portal") == 1);
    }

    [Fact]
    public void SpawnersKeepUpTo10Asteroids10AlienShipsAnd5Clones()
    {
        Saved(3, 0);
        Load(1);
        Engine.Run(1.9f);
        // After 1.9 seconds there are one asteroid, two alien ships and one clone; after 30 more
        // each spawner has reached its cap.
        Assert.Equal((1, 2, 1), (Tagged("Asteroid"), Aliens().Length, Tagged("CloneShip")));
        Transform clone = GameObject.FindGameObjectWithTag("CloneShip").transform;
        Vector3 start = clone.position;
        Engine.Run(30);
        // The clone must have moved more than 10 units in that time.
        Assert.True(Vector3.Distance(start, clone.position) > 10);
        Assert.Equal((10, 10, 5), (Tagged("Asteroid"), Aliens().Length, Tagged("CloneShip")));
    }

    [Fact]
    public void TenAsteroidsCompleteLevel1WhichIsSavedAndTheGameReloadsTenSecondsLater()
    {
        Load(1);
        // Gazes at an asteroid in steps of 0.1 seconds, giving up after 600 steps.
        for (int i = 0; i < 600 && Shows("Score") != "asteroids 10/10"; i++)
        {
            Scenes.Look("Asteroid");
            Engine.Run(0.1f);
        }
        Assert.Equal("level complete - you shot 10 asteroids!", Shows("Info"));
        Assert.Contains("\"level\":2", File.ReadAllText(SaveFile));
        // 9.8 seconds after completion the old level still shows; by 10.1 the game has reloaded at
        // level 2.
        Engine.Run(9.8f);
        Assert.Equal("level 1/3", Shows("Level"));
        Engine.Run(0.3f);
        Assert.Equal(("level 2/3", "score 100,000"), (Shows("Level"), Shows("Info")));
    }

    [Fact]
    public void Level2CompletesOnlyAbove100000()
    {
        Saved(2, 99990);
        Load(1);
        PlayerManager.instance.Score(10);
        // 99,990 + 10 reaches exactly 100,000 without completing the level; the next 10 takes it
        // above.
        Assert.Equal(("score 100000/100,000", "score 100,000"), (Shows("Score"), Shows("Info")));
        PlayerManager.instance.Score(10);
        Assert.Equal("level complete - you scored 100,000!", Shows("Info"));
        Assert.Contains("\"level\":3", File.ReadAllText(SaveFile));
        Engine.Run(10.1f);
        Assert.Equal("destroy the alien space portal", Shows("Info"));
    }

    [Fact]
    public void OnLevel3DestroyingThePortalEndsTheGameAndItReloadsFifteenSecondsLater()
    {
        Saved(3, 0);
        Load(1);
        GameObject portal = GameObject.FindGameObjectWithTag("Portal");
        for (int i = 0; i < 999; i++)
        {
            portal.GetComponent<EnemyHealth>().TakeDamage(1);
        }
        // 999 hits of 1 leave the 1000-health portal at 1 and score nothing.
        Assert.Equal(("portal 1", "score 0"), (Shows("PortalHealth"), Shows("Score")));
        portal.GetComponent<EnemyHealth>().TakeDamage(1);
        Assert.Equal(("portal 0", "game complete - you destroyed the alien portal!"), (Shows("PortalHealth"), Shows("Info")));
        Assert.True(PlayerManager.gameover);
        Assert.Equal(1, Count("PortalEnd(Clone)"));
        Engine.Run(14.9f);
        Assert.Equal("game complete - you destroyed the alien portal!", Shows("Info"));
        Engine.Run(0.2f);
        Assert.Equal(("level 3/3", "destroy the alien space portal"), (Shows("Level"), Shows("Info")));
    }

    [Theory, InlineData(2, ""), InlineData(3, "portal 999")]
    public void ThePortalTakesDamageOnLevel3Only(int level, string shows)
    {
        Saved(level, 0);
        Load(1);
        PlayerManager.instance.PortalHealth(1);
        Assert.Equal(shows, Shows("PortalHealth"));
    }
}
