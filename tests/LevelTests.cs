/*
 * Drives the helicopter level through Host command strings, then checks object positions, player
 * prefs, the engine log and the names of drawn GUI controls. Clicks and touches use the 1000 by
 * 500 screen, and each test starts from the reset state that SceneTest's constructor sets up.
 * Several tests build on FinishLevel, which reaches the level's end with the bomb and missile
 * buttons.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Evaluated on each use rather than cached, so it finds whichever Player is present at that
    /// moment.
    /// </summary>
    static Helicopter_Weapon_Script Weapons => Obj("Player").GetComponent<Helicopter_Weapon_Script>();

    static Vector3 PlayerAt => Obj("Player").transform.position;

    /// <summary>With the third helicopter: two bombs and a missile take out the three targets.</summary>
    static void FinishLevel(int level)
    {
        // Helicopter 2 is the lowest that shows both the bomb and the missile buttons (see
        // RankPicksTheExtraWeapons); the two clicks at 880,350 are bombs and the one at 880,270 is
        // a missile.
        Run("heli 2", $"scene level {level}", "frames 1", "click 880 350", "click 880 350", "click 880 270", "frames 1");
    }

    [Fact]
    public void SlidersAndTheVerticalAxisMoveAndTurnTheHelicopter()
    {
        // Clicking 950,60 moves the player past z 1 within 20 frames; clicking 880,470 turns it to
        // between 1 and 90 degrees, after which the same 950,60 click carries it along x.
        Run("scene level", "click 950 60", "frames 20");
        Assert.True(PlayerAt.z > 1);
        Run("scene level", "click 880 470", "frames 20");
        Assert.InRange(Obj("Player").transform.eulerAngles.y, 1, 90);
        Run("click 950 60", "frames 50");
        Assert.True(PlayerAt.x > 1);
        Run("scene level", "axis Vertical 1", "frames 20");
        Assert.True(PlayerAt.z > 1);
        Assert.True(Logged("vertical"));
    }

    [Fact]
    public void RotorHitClearsItsFlagExplodesAndGoes()
    {
        Run("scene level", "frames 1", "trigger MainRotor");
        Assert.False(Helicopter_Script.main_Rotor_Active);
        Assert.True(Helicopter_Script.tail_Rotor_Active);
        Assert.Null(Obj("MainRotor"));
        Assert.NotNull(Obj("Explosion(Clone)"));
        Run("trigger TailRotor");
        Assert.False(Helicopter_Script.tail_Rotor_Active);
    }

    [Fact]
    public void TurretWaitsForFireThenTurnsAndShootsBurstsAtThePlayer()
    {
        // For the first second no hit sound is logged and the turret model still faces 0 degrees,
        // so it waits for the player to fire.
        Run("scene level", "wait 1");
        Assert.False(Logged("sound playerHit1"));
        Assert.Equal(0, Obj("TurretModel").transform.eulerAngles.y);
        Helicopter_Weapon_Script.fireBullets = true;
        Run("wait 3.2");
        Assert.Null(Obj("Flame(Clone)"));
        // 3.2 seconds after firing there are 15 hit sounds; one more second adds none and two more
        // add some, so the shots come in bursts with a pause between them.
        Assert.Equal(15, Engine.Log.Count(l => l == "sound playerHit1"));
        Assert.InRange(Obj("TurretModel").transform.eulerAngles.y, 150, 166);
        Assert.True(Shown("bloodTexture"));
        Run("wait 1");
        Assert.Equal(15, Engine.Log.Count(l => l == "sound playerHit1"));
        Run("wait 2");
        Assert.True(Engine.Log.Count(l => l == "sound playerHit1") > 15);
        // Once a 100 by 100 by 1 box stands at z 50, a single frame is enough for the blood
        // overlay to go.
        new GameObject("Wall").AddComponent<Collider>().size = new Vector3(100, 100, 1);
        Obj("Wall").transform.position = new Vector3(-20, 25, 50);
        Run("frames 1");
        Assert.False(Shown("bloodTexture"));
    }

    [Fact]
    public void FireDestroysTheTargetAheadAndWakesTheTurret()
    {
        Run("scene level", "frames 1");
        Helicopter_Weapon_Script.fireBullets = true;
        Run("frames 1");
        Assert.Null(Obj("Target1"));
        Assert.NotNull(Obj("Target2"));
        // One hit: the gotHits pref is 1, 500 is earned, and two targets remain in the weapon
        // script's list.
        Assert.Equal(1, PlayerPrefs.GetInt("gotHits"));
        Assert.Equal(500, AppLevelData.doller);
        Assert.Equal(2, Weapons.TargetObjects.length);
    }

    [Fact]
    public void EveryTargetDestroyedCompletesTheLevelAndRaisesItNeverLowers()
    {
        FinishLevel(3);
        // Finishing level 3 sets Level to 4 and clears the MI24 lock; after Level is set to 6 and
        // the lock to 1, finishing level 2 leaves both unchanged.
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY, 1));
        Assert.True(Shown("GamePlay/MissionComplete"));
        Run("pref Level 6", $"pref {AppLevelData.MI24_LOCKED_KEY} 1");
        FinishLevel(2);
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY, 1));
    }

    [Fact]
    public void TappingTheFinishBannerShowsTheAccomplishedDialog()
    {
        FinishLevel(2);
        Run("click 500 50", "frames 1");
        Assert.True(Shown("DialogBgTex"));
        Assert.Contains("load level 2", Run("click 700 200"));
        Assert.Contains("load level MainMenu", Run("click 700 290"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EarningsReachTheMenusOnce()
    {
        Run("pref TotalCash 100");
        FinishLevel(1);
        Run("click 500 50", "click 500 50");
        Assert.Equal(1600, PlayerPrefs.GetInt("TotalCash"));
        Run("scene menu", "frames 1");
        Assert.True(Shown("$ 1600"));
    }

    [Fact]
    public void HitsDownToNoHealthFailTheLevelWithTimeFrozen()
    {
        Run("scene level", "frames 1");
        // Nine ground hits leave the fail dialog hidden; after eleven, health is 0 and the dialog
        // shows with time stopped.
        for (int i = 0; i < 9; i++)
            Run("hit Player Ground");
        Assert.False(Shown("DialogBgTex1"));
        Run("hit Player Ground", "hit Player Ground", "frames 1");
        Assert.Equal(0, Weapons.HealthValue);
        Assert.True(Shown("DialogBgTex1"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("load level 1", Run("click 700 200"));
        Run("click 700 290");
        Assert.True(Logged("load level MainMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseByButtonOrEscapeThenResumeRestartOrHome()
    {
        Run("scene level", "click 960 20", "frames 1");
        Assert.True(Shown("DialogBgTex2"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Obj("GUI").GetComponent<AudioSource>().mute);
        Run("click 700 180", "frames 1");
        Assert.False(Shown("DialogBgTex2"));
        Assert.Equal(1, Time.timeScale);
        Run("key escape", "frames 1");
        Assert.True(Shown("DialogBgTex2"));
        Assert.Contains("load level 1", Run("click 700 260"));
        Assert.Contains("load level MainMenu", Run("click 700 350"));
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, true, false)]
    [InlineData(2, true, true)]
    [InlineData(3, true, true)]
    public void RankPicksTheExtraWeapons(int helicopter, bool bombs, bool missiles)
    {
        Run($"heli {helicopter}", "scene level", "frames 1");
        Assert.Equal(bombs, Shown("GamePlay/DropBombs_Off"));
        Assert.Equal(missiles, Shown("GamePlay/Missiles_Off"));
    }

    [Fact]
    public void EachBombOrMissileSpendsOneUntilNoneOrNoTargetIsLeft()
    {
        // Four bomb clicks leave no bombs and earn 1500, that is 500 for each of three targets;
        // the missile click after that, with no target left, still leaves three missiles.
        Run("heli 2", "scene level", "frames 1", "click 880 350", "click 880 350", "click 880 350", "click 880 350");
        Assert.Equal(0, Weapons.DropBombsCount);
        Assert.Equal(1500, AppLevelData.doller);
        Run("click 880 270", "frames 1");
        Assert.Equal(3, Weapons.GuidedMissileCount);
        Assert.True(Shown("0"));
    }
}
