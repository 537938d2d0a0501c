/*
 * Drives the example host end to end, one feature per test: Run builds a new Host and feeds it
 * command lines, and the test then reads positions, components, controller getters or the State
 * line.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share the engine stand-in's static state (scene, input, time): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test for each thing the game does, through the example's host.</summary>
public class Features
{
    /// <summary>
    /// Building a Host clears the static scene, so each test starts from the same objects; Do drops
    /// the state lines and lets a failing command throw, failing the test.
    /// </summary>
    internal static Host Run(bool tester, params string[] lines) => Do(new Host(tester), lines);

    internal static Host Do(Host host, params string[] lines)
    {
        foreach (var line in lines)
        {
            host.Do(line);
        }
        return host;
    }

    internal static Vector3 Position(GameObject g) => g.transform.position;

    [Fact]
    public void JoystickSteersByTouch()
    {
        // Screen x 160 is 30 px, half a unit, right of the joystick's 130: the handle goes to -4.5
        // + 0.5 = -4, and z matches (0.5 × 4)^1.5 = 2^1.5.
        var host = Run(false, "touch 160 150", "run 1");
        var input = host.controller.GetUserInput();
        Assert.Equal(1, input.x, 3);
        Assert.Equal(0, input.y, 3);
        Assert.Equal(MathF.Pow(2, 1.5f), input.z, 3);
        Assert.Equal(-4, Position(host.handle).x, 3);
        Assert.Equal(-90, host.joystick.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void ButtonHeldWhileTouched()
    {
        var host = Run(false, "touch 700 120", "run 1");
        Assert.True(host.controller.Button1_down());
        Assert.False(host.controller.Button2_down());
    }

    [Theory, InlineData("health"), InlineData("power")]
    public void BarChangeEasesIn(string bar)
    {
        var host = Run(true);
        var set = bar == "health" ? (Func<float, float, bool>)host.controller.SetHealth : host.controller.SetPower;
        var get = bar == "health" ? (Func<float>)host.controller.GetHealth : host.controller.GetPower;
        // Lowering max alone, with nothing pending, trims current at once.
        Assert.True(set(0, -10));
        Do(host, "run 1");
        Assert.True(host.State().Contains(bar + " 90.00/90.00 bars 90.0/92.0"), host.State());
        Assert.True(set(-50, 0));
        Do(host, "run 1");
        // After one frame only 50/30 of the -50 has landed; 600 frames later all of it has.
        Assert.Equal(90 - 50 / 30f, get(), 3);
        Do(host, "run 600");
        Assert.True(host.State().Contains(bar + " 40.00/90.00 bars 40.0/92.0"), host.State());
    }

    [Fact]
    public void CameraFollowsWithParallax()
    {
        var host = Run(true, "keys D", "run 90");
        float camera = Position(host.camera).x;
        Assert.InRange(camera, 1, Position(host.head).x);
        // World x 15 + 0.7 × camera means the background's local x drops by 0.3 × camera: at
        // camera 2 it sits at 16.4.
        Assert.Equal(15 + 0.7f * camera, host.camera.transform.Find("background").position.x, 3);
    }

    [Fact]
    public void PlayerPushedAndJumps()
    {
        var host = Run(false, "touching testerHead groundLay", "keys D Space", "run 1");
        Assert.Equal(50 / 6f, host.head.GetComponent<ConstantForce2D>().force.x, 3);
        Assert.Equal(5, host.head.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void TesterHeadMovesAndLogs()
    {
        // Debug.Log writes to Console, so swapping Console.Out captures the head's log lines; the
        // old writer goes back before the asserts.
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        var host = Run(true, "keys D J", "run 60");
        Console.SetOut(before);
        // Sixty frames of D take the head from x -1 to 4, five units in one second.
        Assert.Equal(4, Position(host.head).x, 3);
        Assert.Contains("b1 down", output.ToString());
        Assert.DoesNotContain("b2 down", output.ToString());
    }

    [Fact]
    public void PlatformsShuttleWhileSomethingStays()
    {
        var host = Run(false, "stay", "run 30");
        // Each platform moves 1/12 unit a frame while staying, 29 steps in 30 frames, gm-1 up from
        // 31 and gm-2 down from 39.5; after leave gm-1 keeps its place.
        Assert.Equal(31 + 29 / 12f, Position(host.gm1).x, 3);
        Assert.Equal(39.5f - 29 / 12f, Position(host.gm2).x, 3);
        Do(host, "leave", "run 30");
        Assert.Equal(31 + 29 / 12f, Position(host.gm1).x, 3);
    }
}
