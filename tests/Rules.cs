/*
 * Pins the edge values behind the features, one class per part: joystick zone and cap, button
 * reach, bar limits and the alive threshold, camera dead zone and reset, jump and thrust limits,
 * the tester's keys and the platforms' pauses and carrying. Each test uses Run and Do from
 * Features through the static import, so every Host starts from a cleared scene.
 */
using System;
using UnityEngine;
using Xunit;
using static Features;

/// <summary>The rules and branches the features rest on, by part.</summary>
public class JoystickRules
{
    [Fact]
    public void ZoneCapAndFirstTouch()
    {
        // Outside the zone (right half), then 2.5 units right of the centre: capped at 1.16.
        var host = Run(false, "touch 700 120 250 150", "run 1");
        // Screen x 250 is world (250 - 400) / 60 = -2.5, where the handle is asserted, while z is
        // the capped 1.16 put through (distance × 4)^1.5.
        Assert.Equal(Mathf.Pow(1.16f * 4, 1.5f), host.controller.GetUserInput().z, 3);
        Assert.Equal(-2.5f, Position(host.handle).x, 3);
        // Two touches in the zone: the first, 1 unit up, steers.
        Do(host, "touch 130 210 250 150", "run 1");
        // 60 px above the centre is 1 unit: (1 × 4)^1.5 = 8, pointing straight up, so the turn is
        // 0.
        Assert.Equal(new Vector3(0, 1, 8).ToString(), host.controller.GetUserInput().ToString());
        Assert.Equal(0, host.joystick.transform.localEulerAngles.z, 3);
        // Above the zone's top (60% of the height) the mouse does not steer.
        Do(host, "touch", "mouse 130 370", "run 1");
        // "touch" alone drops both touches, leaving only the mouse, and 370 is above 0.6 × 600 =
        // 360.
        Assert.Equal(0, host.controller.GetUserInput().z);
    }

    [Fact]
    public void KeysSteerWithoutTouch()
    {
        var host = Run(false, "keys W D", "run 1");
        // W and D give (1, 1) with z 10, and the handle sits one unit right of and above (-4.5,
        // -2.5).
        Assert.Equal(new Vector3(1, 1, 10).ToString(), host.controller.GetUserInput().ToString());
        Assert.Equal(new Vector3(-3.5f, -1.5f, 0).ToString(), Position(host.handle).ToString());
        Do(host, "keys W S", "run 1");
        // W and S cancel, yet z stays 10.
        Assert.Equal(new Vector3(0, 0, 10).ToString(), host.controller.GetUserInput().ToString());
    }
}

public class ButtonRules
{
    [Fact]
    public void ReachOfOneUnitAndKey()
    {
        // 0.9 and 1.1 units left of button1 (at screen x 700).
        var host = Run(false, "touch 646 120", "run 1");
        // 646 is 54 px = 0.9 unit and 634 is 66 px = 1.1 units from 700; the touch stays at 634
        // when J is held, so the key alone sets button1.
        Assert.True(host.controller.Button1_down());
        Do(host, "touch 634 120", "run 1");
        Assert.False(host.controller.Button1_down());
        Do(host, "keys J", "run 1");
        Assert.True(host.controller.Button1_down());
    }
}

public class BarRules
{
    [Theory, InlineData("health"), InlineData("power")]
    public void MaxFillsTrimsAndRefuses(string bar)
    {
        var host = Run(true);
        var set = bar == "health" ? (Func<float, float, bool>)host.controller.SetHealth : host.controller.SetPower;
        var setMax = bar == "health" ? (Func<float, bool>)host.controller.SetHealth_max : host.controller.SetPower_max;
        // Raising max by 50 gives 150; 900 frames fill current to it, and the back bar is 2 wider
        // than the value.
        Assert.True(setMax(50));
        Do(host, "run 900");
        Assert.True(host.State().Contains(bar + " 150.00/150.00 bars 150.0/152.0"), host.State());
        // Lowering max by 100 with nothing pending trims current to 50 within one frame.
        Assert.True(setMax(-100));
        Do(host, "run 1");
        Assert.True(host.State().Contains(bar + " 50.00/50.00 bars 50.0/52.0"), host.State());
        // Pending changes count: -30 then -21 would not leave the value above 0.
        Assert.True(set(-30, 0));
        Assert.False(set(-21, 0));
        Do(host, "run 900");
        // The refused change is not queued: after the -30 lands, 20 of 50 remain.
        Assert.True(host.State().Contains(bar + " 20.00/50.00"), host.State());
    }

    [Fact]
    public void AliveOnlyAboveOneThousandth()
    {
        var host = Run(true);
        // 100 - 99.9995 leaves about 0.0005, not above 0.001, so not alive; adding 0.001 to max
        // and waiting lets current fill to about 0.0015.
        host.controller.SetHealth_max(-99.9995f);
        Do(host, "run 1");
        Assert.InRange(host.controller.GetHealth(), 0.0001f, 0.001f);
        Assert.False(host.controller.GetState());
        host.controller.SetHealth_max(0.001f);
        Do(host, "run 900");
        Assert.InRange(host.controller.GetHealth(), 0.0011f, 0.002f);
        Assert.True(host.controller.GetState());
    }
}

public class CameraRules
{
    [Fact]
    public void DeadZoneThenSpeedGrowsWithDistance()
    {
        var host = Run(true, "keys D", "run 15");
        // After 15 frames of D the head is about 1.25 units ahead, yet the camera has not moved.
        Assert.Equal(0, Position(host.camera).x);
        Do(host, "run 45");
        float camera = Position(host.camera).x, off = Position(host.head).x - camera;
        Do(host, "run 1");
        // Each frame the camera closes off² / 60 of the gap: 3 units behind gives a 0.15 step.
        Assert.Equal(camera + off * off / 60, Position(host.camera).x, 4);
    }

    [Fact]
    public void DieGroundPutsHeadAndCameraBack()
    {
        var host = Run(false, "touching testerHead groundLay", "keys D", "run 120");
        Assert.InRange(Position(host.camera).x, 5, 100);
        Do(host, "collide dieGround");
        // The die ground puts the head back to its start, the camera to 0 and the background to
        // its local 15.
        Assert.Equal(new Vector3(-1, -2, 0).ToString(), Position(host.head).ToString());
        Assert.Equal(0, Position(host.camera).x);
        Assert.Equal(15, host.camera.transform.Find("background").position.x, 4);
    }
}

public class PlayerRules
{
    [Fact]
    public void AirPushIsATenth()
    {
        var host = Run(false, "keys D W", "run 1");
        var force = host.head.GetComponent<ConstantForce2D>().force;
        // Not touching groundLay, the push is 5/6, a tenth of the 50/6 on the ground.
        Assert.Equal(5 / 6f, force.x, 3);
        Assert.Equal(2.5f, force.y, 3);
    }

    [Fact]
    public void OneJumpUntilGroundAndGap()
    {
        var host = Run(false, "keys Space", "run 1", "collide ground", "run 60");
        var body = host.head.GetComponent<Rigidbody2D>();
        // Space stays held and there is no gravity, so velocity y changes only on a jump: 5 from
        // the first, none within 60 frames of landing, 10 after a second within the next 10, then
        // no third without another landing.
        Assert.Equal(5, body.velocity.y, 3);
        Do(host, "run 10");
        Assert.Equal(10, body.velocity.y, 3);
        Do(host, "run 100");
        Assert.Equal(10, body.velocity.y, 3);
    }

    [Fact]
    public void ThrustOnlyWhilePowerLasts()
    {
        var host = Run(false, "keys J", "run 1");
        // A thrust of 10 for one step of 1/60 gives 10/60 upward.
        Assert.Equal(10 / 60f, host.head.GetComponent<Rigidbody2D>().velocity.y, 4);
        host = Run(false);
        // With 0.5 power left, J gives no thrust at all.
        host.controller.SetPower(-99.5f);
        Do(host, "keys J", "run 1");
        Assert.Equal(0, host.head.GetComponent<Rigidbody2D>().velocity.y);
    }
}

public class TesterRules
{
    [Fact]
    public void TurnedHeadMovesInItsOwnFrame()
    {
        var host = Run(true);
        host.head.transform.eulerAngles = new Vector3(0, 0, 90);
        Do(host, "keys D", "run 60");
        // Turned 90°, D moves along the head's own x, which is world +y: (-1, -2) + (0, 5) = (-1,
        // 3).
        Assert.Equal(new Vector3(-1, 3, 0).ToString(), Position(host.head).ToString());
    }

    [Fact]
    public void HealthKeys()
    {
        // "keys" with no names releases everything, so the 900 idle frames let pending changes
        // finish before the check.
        var host = Run(true, "keys Q", "press LeftShift", "run 1", "keys W", "run 2", "keys", "run 900");
        Assert.True(host.State().Contains("health 94.00/95.00"), host.State());
        // Shift+W lowers current health by 50, Shift+E raises it by 50.
        Do(host, "keys R", "run 1", "keys W", "press LeftShift", "run 1", "keys", "run 900");
        Assert.Equal(95.5f, host.controller.GetHealth_max(), 3);
        Assert.Equal(44.5f, host.controller.GetHealth(), 1);
        Do(host, "keys E", "press LeftShift", "run 1", "keys", "run 900");
        Assert.Equal(94.5f, host.controller.GetHealth(), 1);
    }

    [Fact]
    public void PowerKeysStepEachFrame()
    {
        var host = Run(true, "keys S", "run 2", "keys F", "run 1", "keys", "run 900");
        Assert.True(host.State().Contains("power 90.00/110.00"), host.State());
        Do(host, "keys A", "run 1", "keys D", "run 1", "keys", "run 900");
        Assert.True(host.State().Contains("power 100.00/100.00"), host.State());
    }
}

public class PlatformRules
{
    [Fact]
    public void PauseAtEachEndThenBack()
    {
        // gm-1 passes stop+30 on the 50th call and is put back just inside on the 51st.
        var host = Run(false, "stay", "run 51");
        // 50 steps of 1/12 from 31 reach about 35.17, past 35, so the 51st puts it at 34.999.
        Assert.Equal(34.999f, Position(host.gm1).x, 3);
        Do(host, "run 175");
        // It waits at that end through 175 more frames, then has moved back within 20.
        Assert.Equal(34.999f, Position(host.gm1).x, 3);
        Do(host, "run 20");
        Assert.InRange(Position(host.gm1).x, 34.3f, 34.99f);
    }

    [Fact]
    public void CarriesHeadWhileTouchingAndFourStepsMore()
    {
        var host = Run(false, "touching gm-1 Default", "stay", "run 11");
        // Default is layer 0, mask 1: the head rides 10 steps of 1/12 in 11 frames, and with no
        // layers it still rides 4 more.
        Assert.Equal(-1 + 10 / 12f, Position(host.head).x, 3);
        Do(host, "touching gm-1", "run 10");
        Assert.Equal(-1 + 14 / 12f, Position(host.head).x, 3);
    }
}
