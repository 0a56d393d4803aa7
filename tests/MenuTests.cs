/*
 * Drives the video, intro, menu, new menu and showcase scenes through Host commands and checks the
 * engine log, player prefs and drawn GUI names. Purchases and level loads show up only as pref
 * values and "load level" lines, since LoadLevel here just writes to the log.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void EscapeSkipsTheVideo()
    {
        Run("scene video", "frames 3");
        // Three frames of the video write nothing to the log; escape then asks for level 1.
        Assert.Empty(Engine.Log);
        Assert.Contains("load level 1", Run("key escape"));
    }

    [Fact]
    public void IntroFiresRocketsAtTheThirdWaypointThenAsksForTheMenu()
    {
        Run("scene intro");
        GameObject right = Obj("RocketR"), left = Obj("RocketL");
        // Runs at most 500 frames and stops as soon as the right rocket is active, so the waits
        // below count from that frame.
        for (int i = 0; i < 500 && !right.activeSelf; i++)
            Engine.Frame();
        Assert.True(right.activeSelf);
        Assert.True(Vector3.Distance(Obj("Helicopter").transform.position, Obj("Pos3").transform.position) < 20);
        // The left rocket is still off 0.9 seconds after the right one and on by 1.1; the menu is
        // asked for between 6.6 and 7.1 seconds, exactly once.
        Engine.Wait(0.9f);
        Assert.False(left.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(left.activeSelf);
        Engine.Wait(5.5f);
        Assert.False(Logged("load level MainMenu"));
        Engine.Wait(0.5f);
        Assert.Single(Engine.Log, "load level MainMenu");
    }

    [Fact]
    public void PlayMapAndWeaponLoadTheMapWithThatWeapon()
    {
        // Three clicks from the menu end in level 1 with CurrentWeapon 1 saved.
        string log = Run("scene menu", "click 500 270", "click 200 300", "click 200 300");
        Assert.Contains("load level 1", log);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentWeapon"));
    }

    [Fact]
    public void CashBuysTheUrbanMapAndTheSecondWeaponAndTooLittleBuysNothing()
    {
        // A cash total of 2999 is too little for the urban map: its lock stays shown and no cash
        // is taken.
        Run("pref TotalCash 2999", "scene menu", "click 500 270");
        Assert.True(Shown("mapUrbanViewLock"));
        Run("click 700 300");
        Assert.Equal(0, PlayerPrefs.GetInt("Map2Status"));
        Assert.Equal(2999, PlayerPrefs.GetInt("TotalCash"));

        // Starting from 4500, the map takes 3000 and leaves 1500, the second weapon takes the
        // remaining 1500, and the next click loads level 2 with weapon 2.
        Run("pref TotalCash 4500", "scene menu", "click 500 270", "click 700 300");
        Assert.Equal(1, PlayerPrefs.GetInt("Map2Status"));
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalCash"));
        Run("click 700 300", "click 700 300");
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon2Status"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
        Assert.Contains("load level 2", Run("click 700 300"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentWeapon"));
    }

    [Fact]
    public void SoundToggleIsKeptAcrossScenes()
    {
        Run("scene menu", "click 50 450");
        // Muting is saved as "muted" and pauses the listener; a reloaded menu then shows the off
        // icon.
        Assert.Equal("muted", PlayerPrefs.GetString("Sound"));
        Assert.True(AudioListener.pause);
        Run("scene menu", "frames 1");
        Assert.True(Shown("musicOff"));
        Run("click 50 450");
        Assert.Equal("enabled", PlayerPrefs.GetString("Sound"));
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void EscapeAsksToQuitNoStaysAndYesQuits()
    {
        Run("scene menu", "key escape");
        Assert.True(Shown("quitDB"));
        Run("click 500 250", "frames 1");
        Assert.False(Shown("quitDB"));
        Assert.Equal("enabled", PlayerPrefs.GetString("Sound"));
        Assert.Contains("quit", Run("key escape", "click 500 400"));
    }

    [Fact]
    public void NewMenuLoadsForTenSecondsThenLeadsToModesAndMaps()
    {
        // At 9.9 seconds the full progress bar is still drawn and by 10.1 the play button shows;
        // later, escape steps back one screen at a time, from maps to modes to play to the quit
        // dialog.
        Run("scene menunew", "wait 9.9");
        Assert.True(Shown("progressBarFull"));
        Run("wait 0.2");
        Assert.True(Shown("texPlay"));
        Run("click 800 250", "frames 1");
        Assert.True(Shown("sniperMode"));
        Assert.Contains("load level 5", Run("click 800 340"));
        Run("click 800 180", "frames 1");
        Assert.True(Shown("mapRuralView"));
        Assert.Contains("load level 1", Run("click 800 100"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Run("click 50 10", "click 800 180", "key escape", "frames 1");
        Assert.True(Shown("sniperMode"));
        Run("key escape", "frames 1");
        Assert.True(Shown("texPlay"));
        Run("key escape", "frames 1");
        Assert.True(Shown("quitDB"));
    }

    [Fact]
    public void ShowcaseCrashPlaysTheAnimationThenTheSoundAndTheCameraTurns()
    {
        // The crash animation is logged at once and the crash sound only after half a second.
        Run("scene showcase", "hit Model Terrain");
        Assert.True(Logged("animation Model"));
        Assert.False(Logged("sound crash"));
        Run("wait 0.5");
        Assert.True(Logged("sound crash"));
        Assert.True(Obj("Camera").transform.eulerAngles.y < 359);
    }

    [Fact]
    public void BannersShowAndHideAtTopAndBottom()
    {
        Run("scene video", "banner top", "banner bottom", "hidebanner top", "hidebanner bottom");
        // Banner requests are logged in the order given, each with the THREED name and its
        // position.
        Assert.Equal(new[] { "banner THREED shown at TOP", "banner THREED shown at BOTTOM", "banner hidden at TOP", "banner hidden at BOTTOM" }, Engine.Log);
    }
}
