/*
 * Xunit checks of level triggers in level 005: gas, spikes, an enemy hazard and level streaming.
 * MoveTo places the player at a chosen x and runs one frame so that trigger overlaps are seen, and
 * the tests then read health, the camera's drunk filter, enemy parts and spawned level pieces.
 */
using PlatformerPro;
using UnityEngine;
using Xunit;

public class TriggerTests
{
    static int Health { get { return Host.player.GetComponent<CharacterHealth>().health; } }
    static bool Drunk { get { return GameObject.Find("Main Camera").GetComponent<CameraFilterPack_FX_Drunk>().enabled; } }

    /// <summary>
    /// Engine.Step runs one frame so the triggers see the new position before the next assertion.
    /// </summary>
    static void MoveTo(float x)
    {
        Host.player.transform.position = new Vector3(x, 0, 0);
        Engine.Step();
    }

    [Fact]
    public void GasHurtsWhoStaysAndLeavingStopsTheCountdown()
    {
        Scene.Load("005");
        // Health is still 5 after 1.9 s in the gas, drops to 4 by 2.1 s, and does not drop again
        // in the next 1.5 s.
        MoveTo(25);
        Assert.True(Drunk);
        Host.Do("wait 1.9");
        Assert.Equal(5, Health);
        Host.Do("wait 0.2");
        Assert.Equal(4, Health);
        Assert.Contains("achievementForHazard_GasCloud", Steamworks.SteamUserStats.Unlocked);
        Host.Do("wait 1.5");
        Assert.Equal(4, Health);

        Scene.Load("005");
        MoveTo(25);
        // Leaving after 0.9 s turns the filter off, and health stays 5 for two more seconds.
        Host.Do("wait 0.9");
        MoveTo(0);
        Assert.False(Drunk);
        Host.Do("wait 2");
        Assert.Equal(5, Health);
    }

    [Fact]
    public void HazardHurtsTheCharacterOnceWhenOneShot()
    {
        Scene.Load("005");
        MoveTo(8);
        Host.Do("wait 0.5");
        Assert.Equal(4, Health);

        Scene.Load("005");
        // With oneShot off, health falls from 5 to 1 within 0.05 s instead of stopping at 4.
        GameObject.Find("Spikes").GetComponent<DAHazard>().oneShot = false;
        MoveTo(8);
        Host.Do("wait 0.05");
        Assert.Equal(1, Health);
    }

    [Fact]
    public void EnemyHazardBreaksTheEnemyApart()
    {
        Scene.Load("005");
        EnemyHurtBoxWithBody enemy = GameObject.Find("StoneGolem").GetComponent<EnemyHurtBoxWithBody>();
        // At x 40 the enemy dies, the dead body and particles sit at x 45, and the player's health
        // stays 5.
        MoveTo(40);
        Assert.Equal(0, enemy.GetComponent<Enemy>().health);
        Assert.True(enemy.head.activeSelf && enemy.torso.activeSelf && enemy.armLeft.activeSelf
            && enemy.armRight.activeSelf && enemy.legLeft.activeSelf && enemy.legRight.activeSelf);
        Assert.False(enemy.stoneToDeactivate.activeSelf);
        Assert.True(enemy.deadBody.activeSelf);
        Assert.Equal(45f, enemy.deadBody.transform.position.x);
        Assert.Equal(45f, enemy.particle.transform.position.x);
        Assert.Equal(5, Health);
    }

    [Fact]
    public void StreamerSpawnsTheNextPieceOnceAndDropsTheLastOne()
    {
        Scene.Load("005");
        Assert.NotNull(GameObject.Find("LevelPiece1(Clone)"));
        MoveTo(50);
        Assert.Null(GameObject.Find("LevelPiece1(Clone)"));
        MoveTo(0);
        MoveTo(50);
        // Destroying one LevelPiece2 copy and finding none left shows that the second visit to x
        // 50 spawned no second copy.
        Object.DestroyImmediate(GameObject.Find("LevelPiece2(Clone)"));
        Assert.Null(GameObject.Find("LevelPiece2(Clone)"));
    }
}
