/*
 * Builds one fixed scene from the engine's objects, sends Start to each, then turns text commands
 * into input and frames. Do keeps what a command sets in fields: held keys, one-frame keys,
 * touches, the mouse and the stay flag. Each "run" frame copies them into the static Input, sends
 * Update to every object in creation order, takes one Physics2D step, sends OnTriggerStay2D to the
 * trigger if staying, and drops the one-frame keys. State reads positions, bar sizes and the
 * controller's getters into one line. The scene, input and time are static, so a new Host empties
 * the scene first and only one Host works at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part that a Unity scene and player loop would: builds the objects the scripts look
/// up, sends them Start, then runs frames of Update and one physics step, driven by text commands.
/// </summary>
public class Host
{
    public const int Width = 800, Height = 600;
    readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Held keys last until the next "keys" command; pressed ones count as held and as down for one
    /// frame only, since Frame clears them.
    /// </summary>
    readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
    readonly List<Vector2> touches = new List<Vector2>();
    /// <summary>
    /// Null means mouse button 0 is up; a value is the pointer position with the button held.
    /// </summary>
    Vector3? mouse;
    bool staying;
    int frame;
    public readonly GameObject camera, joystick, handle, head, gm1, gm2, trigger;
    public readonly controller controller;
    readonly RectTransform healthBar, healthBack, powerBar, powerBack;
    readonly power powerScript;

    public Host(bool tester)
    {
        // The scene list is static, so without this, objects of an earlier Host would still be
        // found by GameObject.Find, Camera.main and Physics2D.Simulate.
        GameObject.ClearScene();
        Screen.width = Width;
        Screen.height = Height;
        Time.deltaTime = 1 / 60f;
        // Naming layer 8 makes GetMask("groundLay") give 1 << 8 = 256 for the "touching" command.
        LayerMask.layers[8] = "groundLay";

        // The camera shows 10 world units of height: 60 pixels a unit, (400, 300) at its x,y.
        camera = Make("Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 5;
        controller = camera.AddComponent<controller>();
        // Two objects are named "background": GameObject.Find returns this one, made first, and
        // State reaches it through camera.transform.Find, which searches only the camera's
        // children.
        Make("background", camera, 15, 3, 20);
        // A camera-space canvas, so the UI moves with the camera.
        var canvas = Make("Canvas", camera, 0, 0, 10);
        var p = Make("p", canvas, -6, 4.5f);
        powerBack = Make("backGround_p", p, 0, 0, rect: true).GetComponent<RectTransform>();
        powerBar = Make("pow", p, 0, 0, rect: true).GetComponent<RectTransform>();
        powerScript = p.AddComponent<power>();
        var h = Make("h", canvas, -6, 4);
        var bars = h.AddComponent<health>();
        bars.background_gobj = Make("background", h, 0, 0, rect: true);
        bars.cur_gobj = Make("cur", h, 0, 0, rect: true);
        healthBack = bars.background_gobj.GetComponent<RectTransform>();
        healthBar = bars.cur_gobj.GetComponent<RectTransform>();
        // At screen point (130, 150), inside the joystick's zone.
        joystick = Make("background", Make("joystick", canvas, 0, 0), -4.5f, -2.5f);
        handle = Make("handle", joystick, 0, 0);
        handle.AddComponent<MyjoyStick>();
        // At screen points (700, 120) and (580, 120).
        Make("button1", canvas, 5, -3).AddComponent<button>().thekeyCode = KeyCode.J;
        Make("button2", canvas, 3, -3).AddComponent<button>().thekeyCode = KeyCode.Space;

        head = Make("testerHead", null, -1, -2);
        head.AddComponent<Collider2D>();
        head.AddComponent<Rigidbody2D>();
        head.AddComponent<ConstantForce2D>();
        if (tester)
        {
            head.AddComponent<testerHead>().api = camera;
        }
        else
        {
            head.AddComponent<headMain>().api = camera;
        }
        gm1 = Platform("gm-1", 0, 5, 31);
        gm2 = Platform("gm-2", 5, 10, 39.5f);
        trigger = Make("trigger", null, 35, -3);
        trigger.AddComponent<Collider2D>();
        trigger.AddComponent<triger>();
        // Neither marker has a collider; scripts meet them only through the "collide" command,
        // which names them.
        Make("ground", null, 0, -3).tag = "ground";
        Make("dieGround", null, 0, -20).tag = "dieGround";

        // Start goes out only after every object exists, so the last-made objects are already in
        // the scene when the first Start runs.
        Send("Start");
    }

    GameObject Make(string name, GameObject parent, float x, float y, float z = 0, bool rect = false)
    {
        var made = new GameObject(name);
        // The RectTransform replaces the plain Transform, so it has to come before the parent and
        // position are set, or they would be lost with the replaced one.
        if (rect)
        {
            made.AddComponent<RectTransform>();
        }
        // Setting the parent first makes the local position below relative to it; a null parent
        // leaves the object at the root.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        // This list's order is the order in which Send delivers Start and Update.
        objects.Add(made);
        return made;
    }

    GameObject Platform(string name, float start, float stop, float x)
    {
        var platform = Make(name, null, x, -5);
        platform.AddComponent<Collider2D>();
        var shuttle = platform.AddComponent<往复运动>();
        shuttle.start = start;
        shuttle.stop = stop;
        return platform;
    }

    void Send(string methodName)
    {
        foreach (var each in objects)
        {
            each.SendMessage(methodName);
        }
    }

    void Frame()
    {
        // Fresh sets each frame: "keys D" plus "press LeftShift" give held {D, LeftShift} and down
        // {LeftShift}; a key only named by "keys" is never down.
        Input.keysHeld = new HashSet<KeyCode>(keys.Concat(pressed));
        Input.keysDown = new HashSet<KeyCode>(pressed);
        Input.touches = touches;
        Input.mouseButton0 = mouse != null;
        // With the mouse released, Input.mousePosition keeps the last position.
        Input.mousePosition = mouse ?? Input.mousePosition;
        Send("Update");
        // Physics runs after Update, so a force a script sets this frame moves its body in the
        // same frame.
        Physics2D.Simulate(Time.deltaTime);
        if (staying)
        {
            trigger.SendMessage("OnTriggerStay2D", head.GetComponent<Collider2D>());
        }
        // "press J" then "run 3" gives J down on the first of the three frames only.
        pressed.Clear();
        frame++;
    }

    /// <summary>Carries out one command line; returns the state line after "run", else null.</summary>
    public string Do(string line)
    {
        // A null separator splits on any whitespace; blank lines and lines starting with # do
        // nothing.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return null;
        }
        var args = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "keys":
                // Names are parsed before the set is cleared, so a bad name throws and leaves the
                // held keys as they were; "keys" alone releases all.
                var held = args.Select(Key).ToArray();
                keys.Clear();
                keys.UnionWith(held);
                break;
            case "press":
                pressed.UnionWith(args.Select(Key).ToArray());
                break;
            case "touch":
                // As with keys, the points are parsed before the old touches go; "touch" alone
                // clears them.
                var points = Points(args);
                touches.Clear();
                touches.AddRange(points);
                break;
            case "mouse":
                // No arguments releases the mouse; Single throws on more than one point, and
                // Points throws on an odd count.
                mouse = args.Length == 0 ? null : Points(args).Single();
                break;
            case "touching":
                // The names after the object's form the mask; names not in LayerMask.layers add
                // nothing, and no names gives 0, touching nothing.
                var collider = GameObject.Find(args[0])?.GetComponent<Collider2D>() ?? throw new ArgumentException("no collider " + args[0]);
                collider.touchingLayers = LayerMask.GetMask(args.Skip(1).ToArray());
                break;
            case "collide":
                var other = GameObject.Find(args.Single()) ?? throw new ArgumentException("no object " + args[0]);
                // Only the head's scripts get the collision; the named object gets no message.
                head.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
                break;
            case "stay":
                staying = true;
                break;
            case "leave":
                staying = false;
                break;
            case "run":
                // A count of 0 or less runs no frame but still returns the state line.
                for (int n = int.Parse(args.Single()); n > 0; n--)
                {
                    Frame();
                }
                return State();
            default:
                // Program catches this and prints the line as skipped.
                throw new FormatException("unknown command " + words[0]);
        }
        return null;
    }

    /// <summary>
    /// Case-insensitive: "space" and "Space" both give KeyCode.Space.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    static List<Vector2> Points(string[] args)
    {
        if (args.Length % 2 != 0)
        {
            throw new FormatException("a point takes x and y");
        }
        var points = new List<Vector2>();
        for (int i = 0; i < args.Length; i += 2)
        {
            // Invariant culture, so "2.5" parses the same on any locale.
            points.Add(new Vector2(float.Parse(args[i], CultureInfo.InvariantCulture), float.Parse(args[i + 1], CultureInfo.InvariantCulture)));
        }
        return points;
    }

    /// <summary>
    /// The frame count runs from construction across all run commands; invariant formatting keeps
    /// the line the same on any locale.
    /// </summary>
    public string State() => string.Format(CultureInfo.InvariantCulture,
        "frame {0} head {1} input {2} handle {3} turn {4:F1} camera {5:F2} background {6:F2} health {7:F2}/{8:F2} bars {9:F1}/{10:F1} power {11:F2}/{12:F2} bars {13:F1}/{14:F1} alive {15} b1 {16} b2 {17} gm-1 {18:F2} gm-2 {19:F2}",
        frame, head.transform.position, controller.GetUserInput(), handle.transform.position, joystick.transform.localEulerAngles.z,
        camera.transform.position.x, camera.transform.Find("background").position.x,
        controller.GetHealth(), controller.GetHealth_max(), healthBar.sizeDelta.x, healthBack.sizeDelta.x,
        controller.GetPower(), powerScript.getPower_max(), powerBar.sizeDelta.x, powerBack.sizeDelta.x,
        controller.GetState(), controller.Button1_down(), controller.Button2_down(), gm1.transform.position.x, gm2.transform.position.x);
}
