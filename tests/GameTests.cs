/*
 * Exercises the game scripts through the example's Level helpers. Each test lays out a level and
 * drives it by touches, key presses, moved transforms and faked collisions. It then checks wheel
 * values, the game object's flags, the styles of the HUD controls drawn last frame, and lines
 * printed to the console. A second Lay inside a test clears the scene and starts over. With
 * Time.deltaTime at 0.02 s, frame counts stand for times: 50 frames is one second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene, time and input are static: one test at a time, each on a freshly laid out level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    Car car;
    game level;

    void Lay(bool trailer = true, bool garages = false, int number = 1) {
        car = Level.Driving(number, trailer, garages);
        level = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
        // One frame runs Awake, Start and OnGUI, so flags and HUD controls can be read right after
        // Lay.
        Scene.Frame();
    }

    WheelCollider[] Wheels() { return new[] { car.frontRight, car.frontLeft, car.backRight, car.backLeft }; }

    static string[] Hud() { return GUI.controls.Select(c => c.style).ToArray(); }

    static void Hit(string name, string tag) {
        // Fakes a collision: the named object's scripts get OnCollisionEnter with a new object
        // whose name and tag are the given tag.
        GameObject.Find(name).SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(tag, tag) });
    }

    /// <summary>
    /// Puts an object on the centreline at body height, y 0.6; z 20 and 15.4 are the centres of the
    /// car and trailer spots.
    /// </summary>
    static void Move(string name, float z) { GameObject.Find(name).transform.position = new Vector3(0, 0.6f, z); }

    static string Printed(Action play) {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { play(); } finally { Console.SetOut(console); }
        return printed.ToString();
    }

    [Fact]
    public void GasPadDrivesAllFourWheelsUntilReleased() {
        Lay();
        Level.Touch("Gas Pad");
        Scene.Frame();
        Assert.All(Wheels(), w => Assert.Equal(car.maxTorque * Time.deltaTime, w.motorTorque));
        // Clearing the touches is the release: with no finger on the pad the torque drops to 0.
        Input.touches.Clear();
        Scene.Frame();
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void JoystickTurnsFrontWheelsAtTurnSpeedUpToMaxAngle() {
        Lay();
        Level.Touch("Single Joystick", -1);
        Scene.Frame();
        // A full left push gives -60 × 0.02 = -1.2 degrees after one frame. The 50 more frames
        // that follow are enough to reach the -30 limit, while the back wheels never steer.
        Assert.Equal(-car.turnSpeed * Time.deltaTime, car.frontLeft.steerAngle, 3);
        Level.Run(50);
        Assert.Equal(-car.maxAngle, car.frontRight.steerAngle, 3);
        Assert.Equal(-car.maxAngle, car.frontLeft.steerAngle, 3);
        Assert.Equal(0, car.backLeft.steerAngle);
    }

    [Fact]
    public void BrakeReversesWhenStillAndStopsWhenMoving() {
        Lay();
        Input.Press(KeyCode.S);
        Scene.Frame();
        Assert.All(Wheels(), w => Assert.Equal(-car.maxTorque * Time.deltaTime, w.motorTorque));
        Input.Release(KeyCode.S);
        // Moving at 3 along z, the brake pad applies the full 100 brake torque and no motor
        // torque, and the test expects the velocity zeroed.
        car.rigidbody.velocity = new Vector3(0, 0, 3);
        Level.Touch("Brake Pad");
        Scene.Frame();
        Assert.All(Wheels(), w => { Assert.Equal(car.brakeTorque, w.brakeTorque); Assert.Equal(0, w.motorTorque); });
        Assert.Equal(0, car.rigidbody.velocity.magnitude);
    }

    [Fact]
    public void WheelSitsOnTheGroundOrHangsAndRollsWithRpm() {
        Lay(false);
        Transform wheel = Scene.objects.Find(g => g.GetComponent<Wheel>() && g.GetComponent<Wheel>().wCollider == car.backLeft).transform;
        Assert.Equal(car.backLeft.radius, wheel.position.y, 3);
        // Lifted to y 5, the wheel collider is at 4.9, and the visible wheel hangs one suspension
        // distance, 0.2, below it at 4.7.
        car.transform.position = new Vector3(0, 5, 0);
        car.backLeft.rpm = 60;
        Level.Run(26);
        Assert.Equal(car.backLeft.transform.position.y - car.backLeft.suspensionDistance, wheel.position.y, 3);
        // 26 frames is 0.52 s, about half a turn at 60 rpm, so the wheel is upside down.
        Assert.Equal(-1, wheel.up.y, 3);
    }

    [Fact]
    public void ConnectPadHitchesTheGuideToTheHookAndASecondTapUnhitches() {
        Lay();
        Transform guide = GameObject.Find("Guide").transform, hook = GameObject.Find("hook").transform;
        Level.Touch("Connect Pad");
        // The guide starts 0.2 from the hook; 30 frames give it time to slide the rest of the way.
        Level.Run(30);
        Assert.True(level.connected);
        Assert.Same(hook, guide.parent);
        Assert.Equal(0, Vector3.Distance(hook.position, guide.position), 3);
        Input.touches.Clear();
        // A frame with no touch comes between the two taps on the Connect Pad.
        Scene.Frame();
        Level.Touch("Connect Pad");
        Scene.Frame();
        Assert.False(level.connected);
        Assert.Null(guide.parent);
        Lay(false);
        Level.Touch("Connect Pad");
        Scene.Frame();
        Assert.False(level.connected);
    }

    [Fact]
    public void HitchOnlyWithinAThirdOfAUnit() {
        Lay();
        // The hook is at z -2, so the guide at -2.31 is 0.31 away and the tap fails; at -2.29,
        // 0.29 away, it hitches.
        Move("Guide", -2.31f);
        Level.Touch("Connect Pad");
        Scene.Frame();
        Assert.False(level.connected);
        Input.touches.Clear();
        Scene.Frame();
        Move("Guide", -2.29f);
        Level.Touch("Connect Pad");
        Scene.Frame();
        Assert.True(level.connected);
    }

    [Fact]
    public void CrashCutsTheGasStopsTheTimerAndShowsGameOverWithOnePromo() {
        Lay(false);
        Level.Touch("Gas Pad");
        // Output is captured from the crash on, to count the cross-promotion lines among the next
        // frames.
        string printed = Printed(() => { Hit("Car", "cone"); Level.Run(3); });
        Assert.True(car.crashed);
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
        float timeLeft = level.timeLeft;
        Scene.Frame();
        Assert.Equal(timeLeft, level.timeLeft);
        Assert.Equal(new[] { "mainbg", "gameovertitle", "restar", "moregames", "moregames" }, Hud());
        Assert.Single(printed.Split('\n'), l => l.Contains("Cross-promotion"));
    }

    [Fact]
    public void WhatIsHitDecidesTheCrash() {
        Lay();
        Hit("Car", "crate");
        Hit("Car", "garadge");
        Hit("Trailer", "wall");
        Assert.False(car.crashed);
        Hit("Trailer", "garadge");
        Assert.True(car.crashed);
    }

    [Fact]
    public void CargoIsLostOnTouchingAnythingButTrailerOrCrate() {
        Lay();
        Hit("Crate", "trailer");
        Hit("Crate", "crate");
        Assert.False(car.lostObj);
        Hit("Crate", "ground");
        Level.Touch("Gas Pad");
        // The loss shows after the next frame: the gas pad no longer gives torque and the timer
        // stops.
        Scene.Frame();
        Assert.True(car.lostObj);
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
        float timeLeft = level.timeLeft;
        Scene.Frame();
        Assert.Equal(timeLeft, level.timeLeft);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ParkedTakesAllSensorsInTheSpotAndStandingStill(bool garages) {
        Lay(true, garages);
        Assert.False(level.carParked);
        Move("Car", 20);
        Move("Trailer", 15.4f);
        // Car sensors at z 18.4 to 21.6 and trailer sensors at 13.4 to 17.4 all lie inside their
        // 4.8-long spots at z 20 and 15.4.
        Scene.Frame();
        Assert.True(level.carParked);
        Assert.True(level.trailerParked);
        // A speed of 0.2 is too fast to count as parked. A speed of 0.1 is slow enough, but one
        // sensor moved to the origin, out of its spot, still unparks.
        car.rigidbody.velocity = new Vector3(0, 0, 0.2f);
        GameObject.Find("Trailer").rigidbody.velocity = new Vector3(0, 0, 0.2f);
        Scene.Frame();
        Assert.False(level.carParked);
        Assert.False(level.trailerParked);
        car.rigidbody.velocity = GameObject.Find("Trailer").rigidbody.velocity = new Vector3(0, 0, 0.1f);
        GameObject.Find("carsensor").transform.position = new Vector3(0, 0, 0);
        GameObject.Find("sensor").transform.position = new Vector3(0, 0, 0);
        Scene.Frame();
        Assert.False(level.carParked);
        Assert.False(level.trailerParked);
    }

    [Fact]
    public void TrailerLabelShowsParkedAndHitched() {
        Lay(false);
        Assert.DoesNotContain("tnpark", Hud());
        Lay();
        // The trailer label sits at x 640 and switches from tnpark to tpark once parked; when
        // hitched, it moves to x 612.
        Assert.Contains(GUI.controls, c => c.style == "tnpark" && c.rect.x == 640);
        Move("Trailer", 15.4f);
        Scene.Frame();
        Assert.True(level.trailerParked);
        Assert.Contains(GUI.controls, c => c.style == "tpark" && c.rect.x == 640);
        Level.Touch("Connect Pad");
        Scene.Frame();
        Assert.Contains(GUI.controls, c => c.style == "tpark" && c.rect.x == 612);
    }

    [Fact]
    public void ParkedLevelClearsAfterTwoSecondsAndNextLevelLoads() {
        Lay(false, false, 4);
        Move("Car", 20);
        // At 95 frames, 1.9 s, the clear is already saved as 1 under level4 but not yet shown; 10
        // more frames pass the two seconds.
        string printed = Printed(() => Level.Run(95));
        Assert.False(car.clear);
        Assert.Equal(1, PlayerPrefs.GetInt("level4"));
        printed += Printed(() => Level.Run(10));
        Assert.True(car.clear);
        Assert.Equal(new[] { "cleartitlr", "nextlevel", "moregames", "moregames" }, Hud());
        Assert.Single(printed.Split('\n'), l => l.Contains("Cross-promotion"));
        Level.Click("nextlevel");
        // The unload marked by LoadLevel empties the scene at the end of the click's frame.
        Assert.Equal(5, Application.loadedLevel);
        Assert.Null(GameObject.Find("Car"));
    }

    [Fact]
    public void TrailerLevelClearsOnlyWithBothParked() {
        Lay();
        Move("Car", 20);
        // 150 frames, 3 s, pass the two seconds, yet the level stays uncleared until the trailer
        // too is parked.
        Level.Run(150);
        Assert.False(car.clear);
        Move("Trailer", 15.4f);
        Level.Run(150);
        Assert.True(car.clear);
    }

    [Fact]
    public void LevelTenClearLoadsTheMainMenu() {
        Lay(false, false, 10);
        Move("Car", 20);
        Level.Run(150);
        Assert.Contains("level10clear", Hud());
        Assert.DoesNotContain("nextlevel", Hud());
        Level.Click("level10clear");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void HudButtonsOpenMoreGamesAndRestart() {
        Lay(false, false, 3);
        Assert.Contains("Opened " + Level.Url, Printed(() => Level.Click("moregames")));
        Hit("Car", "cone");
        Scene.Frame();
        Assert.Contains("Opened " + Level.Url, Printed(() => Level.Click("moregames")));
        Level.Click("restar");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Null(GameObject.Find("Car"));
    }

    [Fact]
    public void TimerCountsDownToZeroAndStopsWhenOutOfTime() {
        Lay(false);
        // 65.5 less one 0.02 s frame is 65.48, shown as 01:05; 754.5 s shows as 12:34.
        level.timeLeft = 65.5f;
        Scene.Frame();
        Assert.Equal(65.5f - Time.deltaTime, level.timeLeft, 3);
        Assert.Equal("01:05", level.FormatTime());
        level.timeLeft = 754.5f;
        Scene.Frame();
        Assert.Equal("12:34", level.FormatTime());
        level.timeLeft = 0.01f;
        // 0.01 runs out within the first frame, and the timer stays at 0, not below.
        Level.Run(2);
        Assert.Equal(0, level.timeLeft);
        level.timeLeft = 30;
        level.OutOfTime();
        Scene.Frame();
        Assert.Equal(30, level.timeLeft);
        car.OutOfTime();
        Level.Touch("Gas Pad");
        Scene.Frame();
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void RReloadsTheLevelAndEscapeLoadsTheMenu() {
        Lay(false, false, 2);
        Input.Press(KeyCode.R);
        Scene.Frame();
        Assert.Equal(2, Application.loadedLevel);
        Assert.Null(GameObject.Find("Car"));
        Lay(false, false, 2);
        Input.Press(KeyCode.Escape);
        Scene.Frame();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LoadNewLevelGoesOnAndWrapsToTheMenuAfterTheLast() {
        Lay(false, false, 3);
        level.LoadNewLevel();
        Assert.Equal(4, Application.loadedLevel);
        // levelCount is 11, so level 10 is the last, and LoadNewLevel goes on to the menu, 0.
        Lay(false, false, Application.levelCount - 1);
        level.LoadNewLevel();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuWeblinksOpensTheUrl() {
        Level.MainMenu();
        Scene.Frame();
        Assert.Contains("Opened " + Level.Url, Printed(() => Level.Click("weblinks")));
    }

    [Fact]
    public void HudscriptjsDrawsThePanelAndAButton() {
        Scene.Clear();
        new GameObject("Hud").AddComponent<hudscriptjs>();
        Scene.Frame();
        Assert.Equal(new[] { "mainbg", "button" }, Hud());
    }
}
