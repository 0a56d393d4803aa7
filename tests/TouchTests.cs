/*
 * Puts fingers down and lifts them through Host touch commands on the 1000 by 500 screen, then
 * checks the movement and weapon flags they set.
 */
using Host;
using UnityEngine;
using Xunit;

public class TouchTests : SceneTest
{
    static float PlayerZ => Obj("Player").transform.position.z;

    [Fact]
    public void ForwardAndBackwardZonesMoveTheHelicopterUntilTheFingerLifts()
    {
        // A finger at 100,110 moves the player forward and one at 100,40 moves it back; after the
        // lift, the position stays put for ten frames.
        Run("scene level", "touch 1 100 110", "frames 20");
        Assert.True(PlayerZ > 1);
        Run("lift 1", "frames 1");
        float stopped = PlayerZ;
        Run("frames 10");
        Assert.Equal(stopped, PlayerZ);
        Run("scene level", "touch 1 100 40", "frames 20");
        Assert.True(PlayerZ < -1);
    }

    [Fact]
    public void GunZoneFiresUntilTheFingerLifts()
    {
        // A finger at 900,30 fires the gun and destroys Target1 within one frame; after the lift
        // no further target falls.
        Run("scene level", "touch 1 900 30", "frames 1");
        Assert.Null(Obj("Target1"));
        Run("lift 1", "frames 5");
        Assert.False(Helicopter_Weapon_Script.fireBullets);
        Assert.NotNull(Obj("Target2"));
    }

    [Fact]
    public void TouchOutsideEveryZoneChangesNothing()
    {
        Run("scene level", "touch 1 500 250", "frames 10");
        Assert.Equal(0, PlayerZ);
        Assert.NotNull(Obj("Target1"));
        Assert.False(Helicopter_Script.moveForward || Helicopter_Script.moveBackward || Helicopter_Weapon_Script.fireBullets);
    }

    [Fact]
    public void TwoFingersAreTrackedApart()
    {
        // Lifting finger 2 stops the rockets fired from 780,30, while finger 1 keeps the forward
        // movement going.
        Run("scene level", "touch 1 100 110", "touch 2 780 30", "frames 2");
        Assert.True(Helicopter_Script.moveForward && Helicopter_Weapon_Script.fireRockets);
        Run("lift 2", "frames 1");
        Assert.False(Helicopter_Weapon_Script.fireRockets);
        Assert.True(Helicopter_Script.moveForward);
        Run("lift 1", "frames 1");
        Assert.False(Helicopter_Script.moveForward);
    }
}
