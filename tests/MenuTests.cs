/*
 * Xunit checks of the menu, saving, the intro, character sounds, the cursor and the camera fade.
 * Much of it is read from console text captured by Scene.Output, where the stubs write "[sound]"
 * and "[film]" lines as the scripts play clips and films. Saving is checked through PlayerPrefs,
 * which Scene.Load points at a fresh file unless keepPrefs is true.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LevelSavesItsNameAndTheMenuOffersToContinue()
    {
        // A fresh prefs file holds no saved scene, so the menu offers no Continue.
        Scene.Load(Host.Menu);
        Assert.Null(GameObject.Find("Continue"));
        // keepPrefs keeps the same prefs file, so the name that level 002 saves is still there
        // when the menu loads.
        string output = Scene.Output(() => Scene.Load("002", keepPrefs: true));
        Assert.Contains(Steamworks.SteamFriends.GetPersonaName(), output);
        Assert.Contains("finishedLevelNamed_002", Steamworks.SteamUserStats.Unlocked);
        Assert.Equal("002", SimpleSaveManager.getLastSavedSceneName());
        Scene.Load(Host.Menu, keepPrefs: true);
        Assert.Equal("002", SimpleSaveManager.getLastSavedSceneName());
        Assert.NotNull(GameObject.Find("Continue"));
        // Clearing the saved name makes the next menu load hide Continue again.
        Scene.Find<SimpleSaveManager>("SaveManager").resetSavedSceneName();
        Scene.Load(Host.Menu, keepPrefs: true);
        Assert.Null(GameObject.Find("Continue"));
    }

    [Fact]
    public void IntroPlaysThenNewGameStartsTheFirstLevel()
    {
        string output = Scene.Output(() => Scene.Load("Intro"));
        Assert.Contains("[film] intro film", output);
        Assert.Contains("[sound] Intro: intro music", output);
        // The intro gives way to the menu between 2.9 and 3.1 s after loading.
        Host.Do("wait 2.9");
        Assert.Equal("Intro", Engine.SceneName);
        Host.Do("wait 0.2");
        Assert.Equal(Host.Menu, Engine.SceneName);
        Host.Do("click NewGame");
        Assert.Equal("001", Engine.SceneName);
    }

    [Fact]
    public void CharacterSoundsFollowTheLevelAndTheBloodPreference()
    {
        Scene.Load("002");
        // Step sounds depend on the level: grass in 002 and stone in 005.
        Assert.Contains("step grass", Scene.Output(() => Host.Do("send MainCharacter_v1 playSteps")));
        Assert.Contains("jump", Scene.Output(() => Host.Do("send MainCharacter_v1 playJump")));
        Assert.Contains("ledge climb", Scene.Output(() => Host.Do("send MainCharacter_v1 playLedgeClimbing")));
        Assert.Contains("stop", Scene.Output(() => Host.Do("send MainCharacter_v1 StopPlaing")));
        // "death at 0.8" is the stub's PlayOneShot format, so the death clip plays at volume 0.8,
        // and counting the pieces of a split finds exactly three blood hits.
        string death = Scene.Output(() => { Host.Do("send MainCharacter_v1 playDeath"); Host.Do("wait 0.5"); });
        Assert.Contains("scream", death);
        Assert.Contains("death at 0.8", death);
        Assert.Equal(3, death.Split("blood hit").Length - 1);

        Scene.Load("005");
        Assert.Contains("step stone", Scene.Output(() => Host.Do("send MainCharacter_v1 playSteps")));
        // The stub writes the preference to its file at once, so the next death already reads
        // HIDE.
        PlayerPrefs.SetString("blood", "HIDE");
        Assert.DoesNotContain("blood hit", Scene.Output(() => { Host.Do("send MainCharacter_v1 playDeath"); Host.Do("wait 0.5"); }));
        Assert.Contains("bear trap at 0.5", Scene.Output(() => Host.Do("send BearTrap playBearTrap")));
        Assert.Contains("whoosh at 0.8", Scene.Output(() => Host.Do("send BearTrap playWoosh")));
    }

    [Fact]
    public void LevelHidesAndLocksTheCursor()
    {
        // The Cursor fields are static and keep values from earlier tests, so they are reset
        // before the level must change them.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Scene.Load("005");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void CameraFadesInThenOutAndRemovesItself()
    {
        Scene.Load("005");
        CameraPlay_Thermavision thermavision = Scene.Find<CameraPlay_Thermavision>("Main Camera");
        CameraPlay_WidescreenH widescreen = Scene.Find<CameraPlay_WidescreenH>("Main Camera");
        // flashy is near 0.5 after 0.5 s and at 1 after 1.1 s; with CamTurnOff set it falls back
        // through the same range before both components remove themselves.
        Host.Do("wait 0.5");
        Assert.InRange(thermavision.flashy, 0.4f, 0.6f);
        Assert.InRange(widescreen.flashy, 0.4f, 0.6f);
        Host.Do("wait 0.6");
        Assert.Equal(1f, thermavision.flashy);
        thermavision.CamTurnOff = widescreen.CamTurnOff = true;
        Host.Do("wait 0.5");
        Assert.InRange(widescreen.flashy, 0.4f, 0.6f);
        Assert.True(CameraPlay.Thermavision_Switch && CameraPlay.WidescreenH_Switch);
        // While fading out both static switches stay on, and they turn off only when the
        // components are gone.
        Host.Do("wait 0.6");
        Assert.Null(GameObject.Find("Main Camera").GetComponent<CameraPlay_Thermavision>());
        Assert.Null(GameObject.Find("Main Camera").GetComponent<CameraPlay_WidescreenH>());
        Assert.False(CameraPlay.Thermavision_Switch || CameraPlay.WidescreenH_Switch);
    }
}
