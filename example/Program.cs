/*
 * Runs one scripted session on the stub engine and prints what each step shows: the menu's HUD,
 * then level 1's gas, steering, hitching, parking and level clear. Time passes only through
 * Scene.Frame, and positions are set by hand in place of physics.
 */
using System;
using UnityEngine;

// Plays Giddy Cars from the main menu through level 1, a trailer level, as a player would: the host
// feeds the touches, moves the car and trailer, and runs the frames.
static class Program {
    static void Main() {
        Level.MainMenu();
        Scene.Frame();
        Hud("Main menu");

        // LoadLevel only marks the scene for unloading at the end of a frame. Driving's
        // Scene.Clear empties it at once and drops that mark, so the menu objects are gone before
        // level 1 is built.
        Application.LoadLevel(1);
        Car car = Level.Driving(1, true);
        game level = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
        Scene.Frame();
        Hud("Level 1, time " + level.FormatTime());

        Level.Touch("Gas Pad");
        Scene.Frame();
        Console.WriteLine("Gas: motor torque " + car.backLeft.motorTorque + " on each wheel");
        // Touches stay until cleared, so this lifts the finger before the next pad is pressed.
        Input.touches.Clear();
        Level.Touch("Single Joystick", 1);
        Level.Run(10);
        Console.WriteLine("Steer right: front wheels at " + car.frontLeft.steerAngle + " degrees");
        Input.touches.Clear();

        Level.Touch("Connect Pad");
        Transform guide = GameObject.Find("Guide").transform;
        int frames = 0;
        for (; guide.parent == null; frames++)
            Scene.Frame();
        Input.touches.Clear();
        Console.WriteLine("Connect: the guide slid onto the hook in " + frames + " frames, to " + guide.position + "; connected: " + level.connected);

        // The car and trailer are put right on the spots' centres, z 20 and 15.4.
        car.transform.position = new Vector3(0, 0.6f, 20);
        GameObject.Find("Trailer").transform.position = new Vector3(0, 0.6f, 15.4f);
        Console.WriteLine("Car and trailer stopped in their spots; guide at " + guide.position);
        Scene.Frame();
        Console.WriteLine("Car parked: " + level.carParked + ", trailer parked: " + level.trailerParked);
        Hud("Parked");
        while (!car.clear)
            Scene.Frame();
        Hud("Level clear at " + Time.time.ToString("0.00") + " s, time left " + level.FormatTime() + ", saved " + PlayerPrefs.GetInt("level1"));

        Level.Click("nextlevel");
        Console.WriteLine("Now on level " + Application.loadedLevel);
    }

    static void Hud(string title) {
        Console.WriteLine(title + ":");
        foreach (Control c in GUI.controls)
            Console.WriteLine("  " + c.kind + " \"" + c.style + "\" at " + c.rect.x + "," + c.rect.y);
    }
}
