/*
 * Builds each level straight into the static Scene. Start empties the previous scene and input and
 * sets the level number, then small helpers place boxes, children at offsets, wheels, 120-pixel
 * touch pads and parking spots. Touch and Click need a laid-out level: Touch finds its pad by
 * name, and Click uses the controls drawn by the last frame's OnGUI. Touches stay in Input.touches
 * until the caller clears them, while a click lasts only the one frame Click runs.
 */
using UnityEngine;

// Lays out the game's levels as their scenes would, with the values set in the inspector, and does the
// host's part of input: fingers on the touch pads and clicks on the HUD.
public static class Level {
    public const string Url = "https://giddycars.example/moregames";

    // Level 0: the main menu.
    public static GameObject MainMenu() {
        Start(0);
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<hudmainmenu>().url = Url;
        return menu;
    }

    // A driving level: the car, its pads and its spot; a trailer level adds the trailer with its guide,
    // cargo and spot. With garages, each spot is a Garage.
    public static Car Driving(int level, bool trailer, bool garages = false) {
        Start(level);
        Box("Ground", "ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
        GameObject hud = new GameObject("Game", "game");
        hud.AddComponent<game>().timeLeft = 90;
        hud.AddComponent<hudscript>().url = Url;
        hud.AddComponent<adscript>();

        GameObject body = Box("Car", "car", new Vector3(0, 0.6f, 0), new Vector3(1.8f, 0.8f, 3.6f));
        body.AddComponent<Rigidbody>();
        Car car = body.AddComponent<Car>();
        // At the stub's 0.02 s frame, the tests expect 500 × 0.02 = 10 motor torque per wheel
        // after one frame of gas, and 60 × 0.02 = 1.2 degrees of steer after one frame on the
        // joystick.
        car.maxTorque = 500; car.maxAngle = 30; car.turnSpeed = 60; car.brakeTorque = 100;
        car.levelCode = "level" + level;
        car.frontRight = Wheel(body, 0.8f, 1.2f);
        car.frontLeft = Wheel(body, -0.8f, 1.2f);
        car.backRight = Wheel(body, 0.8f, -1.2f);
        car.backLeft = Wheel(body, -0.8f, -1.2f);
        // Car sensors sit at x ±0.8, z ±1.6 from the body. With the car moved to z 20 they fall at
        // z 18.4 and 21.6, inside the car spot's box, which spans x ±1.5 and z 17.6 to 22.4.
        foreach (Vector3 at in Corners(0.8f, 1.6f))
            Child(body, "carsensor", at);
        Child(body, "hook", new Vector3(0, 0, -2));
        Pad("Single Joystick", 20, 20);
        Pad("Brake Pad", 740, 20);
        Pad("Gas Pad", 880, 20);
        Pad("Connect Pad", 880, 160);
        Spot(garages, true, new Vector3(0, 0.5f, 20));
        if (trailer) {
            // The trailer starts 4.6 behind the car, the same gap as between the car spot at z 20
            // and the trailer spot at 15.4, so moving both 20 along z puts each in its spot.
            GameObject trailerBody = Box("Trailer", "trailer", new Vector3(0, 0.6f, -4.6f), new Vector3(1.8f, 0.8f, 4.5f));
            trailerBody.AddComponent<Rigidbody>();
            trailerBody.AddComponent<Trailer>();
            foreach (Vector3 at in Corners(0.8f, 2))
                Child(trailerBody, "sensor", at);
            Child(trailerBody, "sensor", new Vector3(0, 0, 0));
            GameObject guide = new GameObject("Guide", "guide");
            guide.transform.position = new Vector3(0, 0.6f, -2.2f);
            guide.AddComponent<Rigidbody>();
            guide.AddComponent<Guide>().connectSpeed = 2;
            GameObject crate = Box("Crate", "crate", new Vector3(0, 1.5f, -4.6f), new Vector3(1, 1, 1));
            crate.transform.parent = trailerBody.transform;
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<Cargo>();
            Spot(garages, false, new Vector3(0, 0.5f, 15.4f));
        }
        return car;
    }

    // A finger on a pad, x and y from -1 to 1 from its centre.
    public static void Touch(string pad, float x = 0, float y = 0, int taps = 1) {
        // Maps -1..1 onto the pad's pixel rect: the Gas Pad at (880, 20, 120, 120) with x = y = 0
        // gives (940, 80), and x = 1 gives its right edge, 1000.
        Rect inset = GameObject.Find(pad).GetComponent<GUITexture>().pixelInset;
        Vector2 at = new Vector2(inset.x + inset.width * (x + 1) / 2, inset.y + inset.height * (y + 1) / 2);
        Input.touches.Add(new Touch { position = at, tapCount = taps });
    }

    // A click on the HUD control drawn last frame with that style, and the frame it falls in.
    public static void Click(string style) {
        Rect r = GUI.controls.Find(c => c.style == style).rect;
        GUI.click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
        Scene.Frame();
    }

    public static void Run(int frames) {
        for (int i = 0; i < frames; i++)
            Scene.Frame();
    }

    static void Start(int level) {
        Scene.Clear();
        Application.levelCount = 11;
        Application.loadedLevel = level;
    }

    static GameObject Box(string name, string tag, Vector3 at, Vector3 size) {
        GameObject box = new GameObject(name, tag);
        box.transform.position = at;
        box.AddComponent<Collider>().size = size;
        return box;
    }

    static GameObject Child(GameObject parent, string tag, Vector3 offset) {
        // The position is set before the parent, and the parent setter keeps the world position,
        // so the child lands at parent plus offset and then moves with the parent.
        GameObject child = new GameObject(tag, tag);
        child.transform.position = parent.transform.position + offset;
        child.transform.parent = parent.transform;
        return child;
    }

    static Vector3[] Corners(float x, float z) {
        return new[] { new Vector3(x, 0, z), new Vector3(-x, 0, z), new Vector3(x, 0, -z), new Vector3(-x, 0, -z) };
    }

    static WheelCollider Wheel(GameObject body, float x, float z) {
        // The collider sits 0.1 below the body's centre, at world y 0.5 for a body at 0.6; the
        // visible Wheel is a separate, unparented object tied to it only through wCollider.
        WheelCollider wheel = Child(body, "wheelcollider", new Vector3(x, -0.1f, z)).AddComponent<WheelCollider>();
        wheel.radius = 0.35f;
        wheel.suspensionDistance = 0.2f;
        new GameObject("Wheel").AddComponent<Wheel>().wCollider = wheel;
        return wheel;
    }

    static void Pad(string name, float x, float y) {
        GameObject pad = new GameObject(name);
        pad.AddComponent<GUITexture>().pixelInset = new Rect(x, y, 120, 120);
        pad.AddComponent<Joystick>();
    }

    static void Spot(bool garage, bool forCar, Vector3 at) {
        GameObject spot = new GameObject(forCar ? "Car Spot" : "Trailer Spot", "spot");
        spot.transform.position = at;
        spot.AddComponent<Collider>().size = new Vector3(3, 2, 4.8f);
        // Garage levels use one Garage script for either kind, and its two flags say whether it
        // takes the car or the trailer; other levels give each kind its own script.
        if (garage) {
            Garage g = spot.AddComponent<Garage>();
            g.parkCar = forCar;
            g.parkTrailer = !forCar;
        } else if (forCar)
            spot.AddComponent<CarParkingSpot>();
        else
            spot.AddComponent<parkingspot>();
    }
}
