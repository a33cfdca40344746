/*
 * Xunit checks of the clone, alternative-world and light abilities and of ground movement in the
 * example levels. Each test starts with Scene.Load, drives the level with text commands to Host.Do
 * and then asserts on Host's objects, on item counts from the player's ItemManager, and on
 * achievement names in SteamUserStats.Unlocked. Timings are checked by waiting just short of an
 * expected change and then just past it, so each test pins a window rather than an exact moment.
 * Because Scene.Load resets the platform and the joystick names, tests that need other values set
 * them after loading.
 */
using PlatformerPro;
using UnityEngine;
using Xunit;

public class AbilityTests
{
    /// <summary>
    /// Looked up on every use, so it always reads the player of the most recently loaded scene.
    /// </summary>
    static ItemManager Items { get { return Host.player.GetComponent<ItemManager>(); } }

    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer, "c")]
    [InlineData(RuntimePlatform.WindowsPlayer, "joystick 1 button 3")]
    [InlineData(RuntimePlatform.OSXPlayer, "joystick 1 button 19")]
    public void CloneIsSummonedSlidesInDissolvesAndHides(RuntimePlatform platform, string key)
    {
        Scene.Load("005");
        // Set after Scene.Load, which resets the platform to WindowsPlayer; the pressed key then
        // has to match that platform's binding.
        Application.platform = platform;
        Host.Do("press " + key);
        Assert.True(Host.clone.activeSelf);
        Assert.Contains("cloneCreated", Steamworks.SteamUserStats.Unlocked);
        Host.Do("wait 0.4");
        // With precision 2 the x position is compared rounded to two decimals, so after 0.4 s the
        // clone must have finished sliding to x 0.
        Assert.Equal(0f, Host.clone.transform.position.x, 2);
        Assert.Null(GameObject.Find("CloneDouble(Clone)"));
        // The clone is still out 5.1 s after the press (0.4 + 4.7) with the dissolve showing, and
        // gone by 6.7 s.
        Host.Do("wait 4.7");
        Assert.True(Host.clone.activeSelf);
        Assert.True(GameObject.Find("CloneDissolve").activeSelf);
        Host.Do("wait 1.6");
        Assert.False(Host.clone.activeSelf);
        Assert.False(Host.clone.GetComponent<CloneTimer>().particleGO.activeSelf);
        Assert.True(Host.clone.GetComponent<CloneTimer>().spriteGO.activeSelf);
    }

    [Fact]
    public void CloneIsRefusedInTheFirstLevelsAndWhileOneIsOut()
    {
        Scene.Load("001");
        Host.Do("press c");
        // In level 001 the press leaves no ENERGY_CLONE item and the clone stays hidden.
        Assert.Equal(0, Items.ItemCount("ENERGY_CLONE"));
        Assert.False(Host.clone.activeSelf);
        Scene.Load("005");
        Host.Do("press c");
        Host.Do("wait 0.5");
        // A second press while the clone is out must not move it from x 0.
        Host.Do("press c");
        Assert.Equal(0f, Host.clone.transform.position.x, 2);
    }

    /// <summary>Loads a level and presses x once the static 100-frame delay, which an earlier test may have set, is over.</summary>
    static void LoadAndPressX()
    {
        Scene.Load("005");
        Host.Do("wait 2");
        Host.Do("press x");
    }

    static void AssertInMainWorld()
    {
        Assert.True(Host.mainWorld.activeSelf);
        Assert.False(Host.alternativeWorld.activeSelf);
    }

    [Fact]
    public void AlternativeWorldIsEnteredDrainedAndLeft()
    {
        LoadAndPressX();
        // Main is still active 1.4 s after the presses and the alternative world is active at 1.6
        // s, so the switch lands inside that 0.2 s window.
        Host.Do("press x");
        Host.Do("wait 1.4");
        Assert.True(Host.mainWorld.activeSelf);
        Host.Do("wait 0.2");
        Assert.True(Host.alternativeWorld.activeSelf);
        Assert.False(Host.mainWorld.activeSelf);
        Assert.Equal(2, Items.ItemCount("ENERGY_GREEN"));
        Assert.Contains("enteredAlternativeReality", Steamworks.SteamUserStats.Unlocked);
        Host.Do("wait 0.5");
        // After 2.1 s inside, pressing x again returns to the main world within 0.5 s.
        Host.Do("press x");
        Host.Do("wait 0.5");
        AssertInMainWorld();
    }

    [Fact]
    public void AlternativeWorldIsLeftWhenEmptyOrPaused()
    {
        LoadAndPressX();
        // Staying 4.6 s in after the switch drains the counter text to "0", and 0.5 s later the
        // level has returned to the main world by itself.
        Host.Do("wait 4.6");
        Assert.Equal("0", GameObject.Find("alternativeCounter").GetComponent<UnityEngine.UI.Text>().text);
        Host.Do("wait 0.5");
        AssertInMainWorld();

        // Pausing 2 s after entering also returns to the main world within 0.5 s.
        LoadAndPressX();
        Host.Do("wait 2");
        Host.Do("pause");
        Host.Do("wait 0.5");
        AssertInMainWorld();

        // Pausing right after the press, before the switch lands, keeps the level in the main
        // world.
        LoadAndPressX();
        Host.Do("pause");
        Host.Do("wait 2");
        AssertInMainWorld();
    }

    [Fact]
    public void AlternativeWorldTogglesOnTheConsole()
    {
        Scene.Load("005");
        // XboxOne is a console platform, and the same x press still has to switch worlds within
        // 1.6 s.
        Application.platform = RuntimePlatform.XboxOne;
        Host.Do("wait 2");
        Host.Do("press x");
        Host.Do("wait 1.6");
        Assert.True(Host.alternativeWorld.activeSelf);
    }

    [Fact]
    public void LightShinesConsumesAndGoesOff()
    {
        Scene.Load("005");
        Host.Do("press v");
        Assert.True(Host.characterLight.activeSelf);
        Assert.Contains("lightUsed", Steamworks.SteamUserStats.Unlocked);
        // The asserted ENERGY_LIGHT counts are 2 after 1.1 s lit, 1 after a second 1.1 s, and 0
        // after 3.1 s in a fresh level, by which time the light has gone off and a further press
        // cannot relight it.
        Host.Do("wait 1.1");
        Assert.Equal(2, Items.ItemCount("ENERGY_LIGHT"));
        Host.Do("press v");
        Assert.False(Host.characterLight.activeSelf);
        Host.Do("press v");
        Host.Do("wait 1.1");
        Assert.Equal(1, Items.ItemCount("ENERGY_LIGHT"));

        Scene.Load("005");
        Host.Do("press v");
        Host.Do("wait 3.1");
        Assert.Equal(0, Items.ItemCount("ENERGY_LIGHT"));
        Assert.False(Host.characterLight.activeSelf);
        Host.Do("press v");
        Assert.False(Host.characterLight.activeSelf);
    }

    [Theory]
    [InlineData("Wireless Controller", "joystick 1 button 2", "joystick 1 button 1")]
    [InlineData("Controller (Xbox One For Windows)", "joystick 1 button 1", "joystick 1 button 2")]
    public void LightButtonFollowsTheController(string joystick, string button, string otherButton)
    {
        Scene.Load("005");
        // Scene.Load clears the joystick names, so the level is loaded again through Engine alone
        // to let its scripts see this controller name.
        UnityEngine.Input.JoystickNames = new[] { joystick };
        Engine.Load("005");
        Engine.Step();
        // The two controllers swap buttons 1 and 2, so the other layout's button must not light
        // the character.
        Host.Do("press " + otherButton);
        Assert.False(Host.characterLight.activeSelf);
        Host.Do("press " + button);
        Assert.True(Host.characterLight.activeSelf);
    }

    [Fact]
    public void WalkingAcceleratesClampsSlidesAndStops()
    {
        Scene.Load("005");
        Character character = Host.player.GetComponent<Character>();
        Ground_FauxPhysics movement = Host.player.GetComponent<Ground_FauxPhysics>();
        // A lowered cap makes the clamp visible: after 1.8 s held, the velocity is exactly 15.
        movement.maxSpeed = 15;
        Host.Do("hold right");
        Host.Do("wait 0.3");
        Assert.Equal(AnimationState.WALK, movement.AnimationState);
        Host.Do("wait 1.5");
        Assert.Equal(15f, character.Velocity.x);
        Assert.Equal(AnimationState.RUN, movement.AnimationState);
        // 0.1 s after release the character slides at between 10.1 and 14.9, and after a further 1
        // s it has stopped and is IDLE.
        Host.Do("release right");
        Host.Do("wait 0.1");
        Assert.InRange(character.Velocity.x, 10.1f, 14.9f);
        Assert.Equal(AnimationState.SLIDE, movement.AnimationState);
        Host.Do("wait 1");
        Assert.Equal(0f, character.Velocity.x);
        Assert.Equal(AnimationState.IDLE, movement.AnimationState);

        Host.Do("hold right");
        Host.Do("wait 1.5");
        Host.Do("release right");
        // On reversing, the old speed and facing last at least 0.1 s, and after 1.6 s the velocity
        // is negative and the facing is -1.
        Host.Do("hold left");
        Host.Do("wait 0.1");
        Assert.True(character.Velocity.x > 10f);
        Assert.Equal(1, character.LastFacedDirection);
        Host.Do("wait 1.5");
        Assert.True(character.Velocity.x < 0f);
        Assert.Equal(-1, character.LastFacedDirection);
    }

    [Fact]
    public void MovementDataNeedsFourValues()
    {
        Scene.Load("005");
        Ground_FauxPhysics movement = Host.player.GetComponent<Ground_FauxPhysics>();
        // A two-value array prints the error and keeps the default acceleration, while four values
        // map in order to acceleration, running threshold, max speed and friction.
        Assert.Contains("Invalid movement data.", Scene.Output(() =>
            movement.Init(Host.player.GetComponent<Character>(), new[] { new MovementVariable(1), new MovementVariable(2) })));
        Assert.Equal(Ground_FauxPhysics.DefaultAcceleration, movement.acceleration);
        movement.Init(Host.player.GetComponent<Character>(), new[] { new MovementVariable(1), new MovementVariable(2), new MovementVariable(3), new MovementVariable(4) });
        Assert.Equal(1f, movement.acceleration);
        Assert.Equal(2f, movement.runningThreshold);
        Assert.Equal(3f, movement.maxSpeed);
        Assert.Equal(4f, movement.friction);
    }
}
