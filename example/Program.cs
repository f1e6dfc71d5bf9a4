/*
 * Runs the game from the console: Start clears the stored prefs, reads the flags, loads scene 3
 * and steps one frame. Main then prints View after that and after each line until input ends.
 * Command parses each line and either waits frames, feeds a touch, reloads a level or, through
 * Click, calls a ButtonClicks method. Each action is followed by at least one Step, so the printed
 * view shows its effect. moveFinger is the one piece of state kept between commands: Step adds it
 * to every frame's touches until "move 0 0" clears it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does Unity's part as host: loads the gameplay scene, runs the frames, and turns typed commands
/// into touches and button clicks, with a text view of what the screen would show after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Read once before any flags, so each Start resets the platform before --platform may override
    /// it.
    /// </summary>
    static readonly RuntimePlatform machine = Application.platform;
    static Vector2? moveFinger;

    public static void Main(string[] args)
    {
        Start(args);
        Console.WriteLine(View());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(View());
        }
    }

    /// <summary>Takes --level N, --sound V and --platform NAME as the menu would store them, then loads the gameplay scene.</summary>
    public static void Start(params string[] args)
    {
        // Clears prefs so a new Start doesn't inherit SelectedLevel or SoundValue from an earlier
        // run.
        PlayerPrefs.DeleteAll();
        Application.platform = machine;
        moveFinger = null;
        // Flags are read in pairs, for example "--level 4 --sound 0.5". A trailing odd argument is
        // ignored, and an unknown flag is skipped together with its value.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--level") PlayerPrefs.SetInt("SelectedLevel", int.Parse(args[i + 1]));
            if (args[i] == "--sound") PlayerPrefs.SetFloat("SoundValue", float.Parse(args[i + 1], CultureInfo.InvariantCulture));
            if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
        }
        // The builder is hooked up before Load, and Step runs the first frame.
        Host.BuildScene = GameplayScene.Build;
        Host.Load(GameplayScene.Index);
        Step();
    }

    /// <summary>Runs one typed command; an unknown one, or one missing a number, is said and the game goes on.</summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words that are not numbers become NaN, so the check below can tell "move a 1" apart from
        // "move 0 1".
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        if (words.Length == 0) return;
        string command = words[0];
        // look and move need 2 numbers, wait and level need 1, and button names need none. "move
        // 1" prints "move: needs 2 number(s)"; extra numbers are ignored.
        int needs = command == "look" || command == "move" ? 2 : command == "wait" || command == "level" ? 1 : 0;
        if (n.Length < needs || n.Take(needs).Any(float.IsNaN))
        {
            Console.WriteLine(command + ": needs " + needs + " number(s)");
            return;
        }
        FPSInputController input = GameObject.Find("Player")?.GetComponent<FPSInputController>();
        switch (command)
        {
            case "wait":
                // Runs round(seconds / FrameTime) frames. Zero or negative seconds run none, and
                // Math.Round rounds halves to even.
                for (int i = 0; i < Math.Round(n[0] / Host.FrameTime); i++) Step();
                break;
            case "look":
            case "move":
                // look sends one Moved touch at the aim area's centre. With the zero-size Rect
                // this is screen point (0, Screen.height), which still counts as inside that Rect.
                if (input == null) Console.WriteLine("no player in this scene");
                else if (command == "look") Step(new Touch { position = InArea(input.touchAim.ButtonArea, 0, 0), deltaPosition = new Vector2(n[0], n[1]), phase = TouchPhase.Moved });
                else
                {
                    // At 1920x1080, "move 0 1" holds the finger at (288, 486), the top edge of the
                    // move area, which OnTouchDirection reads as (0, 1). "move 0 0" lifts the
                    // finger.
                    moveFinger = n[0] == 0 && n[1] == 0 ? (Vector2?)null : InArea(input.touchMove.ButtonArea, n[0], n[1]);
                    Step();
                }
                break;
            case "level":
                // The new level is stored first, then scene 3 is rebuilt.
                PlayerPrefs.SetInt("SelectedLevel", (int)n[0]);
                Host.Load(GameplayScene.Index);
                Step();
                break;
            default:
                Click(command);
                break;
        }
    }

    static void Click(string button)
    {
        ButtonClicks buttons = GameObject.Find("LevelHandler")?.GetComponent<ButtonClicks>();
        // With no ButtonClicks the map is empty, so every name ends in "no buttons in this scene".
        Dictionary<string, Action> clicks = buttons == null ? new Dictionary<string, Action>() : new Dictionary<string, Action>
        {
            ["play"] = buttons.Play, ["pause"] = buttons.Pause, ["resume"] = buttons.Resume, ["fire"] = buttons.Fire,
            ["run"] = () => buttons.Run(GameplayScene.RunButton), ["jump"] = buttons.Jump, ["home"] = buttons.Home,
            ["replay"] = buttons.Replay, ["next"] = buttons.NextChapterMethod, ["more"] = buttons.More, ["rate"] = buttons.Rate,
        };
        if (!clicks.ContainsKey(button))
        {
            Console.WriteLine(buttons == null ? "no buttons in this scene" : "unknown command: " + button);
            return;
        }
        clicks[button]();
        Step();
    }

    /// <summary>A screen point (y up) at x, y of the half sizes from the centre of a GUI area (y down).</summary>
    static Vector2 InArea(Rect area, float x, float y)
    {
        // For the move area Rect(0, 594, 576, 486) and x = 0, y = 1: x = 0 + 288 * 1 = 288 and y =
        // 1080 - (594 + 243 * 0) = 486.
        return new Vector2(area.x + area.width / 2 * (1 + x), Screen.height - (area.y + area.height / 2 * (1 - y)));
    }

    static void Step(params Touch[] touches)
    {
        // The held move finger is added as a Stationary touch to every frame, including waits and
        // clicks.
        Host.touches = moveFinger == null ? touches : touches.Append(new Touch { position = moveFinger.Value, phase = TouchPhase.Stationary }).ToArray();
        Host.Frame();
    }

    /// <summary>What the screen would show, as text.</summary>
    public static string View()
    {
        StringBuilder v = new StringBuilder();
        v.Append($"scene {Application.loadedLevel} | time x{Time.timeScale} | volume {AudioListener.volume}");
        ButtonClicks b = GameObject.Find("LevelHandler")?.GetComponent<ButtonClicks>();
        // Without a LevelHandler, for example in a scene other than 3, only the first line is
        // shown.
        if (b == null) return v.ToString();
        FPSInputController input = b.player.GetComponent<FPSInputController>();
        GameObject[] shown = { b.objectivePanel, b.HudPanel, b.PausePanel, b.LevelCompletePanel, b.FailedPanel, b.arrowIndicator, b.joyStickP, input.hand, input.aimText };
        v.AppendLine($" | level {PlayerPrefs.GetInt("SelectedLevel", 1)}: {GameplayScene.LevelObject.GetComponent<ScriptEnabler>().missionText.text}");
        // Only the objects active in the hierarchy are listed by name, so a panel under an
        // inactive parent is not shown.
        v.AppendLine("shown: " + string.Join(", ", shown.Where(g => g.activeInHierarchy).Select(g => g.name)) + $"; {Host.boxes.Count} GUI boxes");
        Transform p = b.player.transform;
        Vector3 view = p.rotation.eulerAngles;
        float yaw = view.y;
        // Pitch is the negated x angle: eulerAngles.x 350 gives Signed(-350) = 10, so looking up
        // is positive.
        v.AppendLine($"player {p.position} yaw {yaw:0} pitch {Signed(-view.x):0} | speed {b.player.GetComponent<moveCamera>().movementSpeed} | health {b.player.GetComponent<PlayerHealth>().healthValue:0.##}");
        foreach (GameObject g in Host.Scene.Where(g => g.activeInHierarchy))
        {
            Vector3 d = g.transform.position - p.position;
            if (g.GetComponent<Health>() is Health h)
            {
                // atan2(dx, dz) is 0 toward +z and 90 toward +x, measured relative to yaw. A
                // zombie at (12, 0, 0) with yaw 0 has bearing 90.
                double bearing = Signed((float)(Math.Atan2(d.x, d.z) * 180 / Math.PI) - yaw);
                v.AppendLine($"  {g.name} {d.magnitude:0.#} m, bearing {bearing:0}, {g.GetComponent<Animation>().nowPlaying ?? "-"}" + (h.health > 0 ? $", health {h.health}" : ", dead"));
            }
            if (g.GetComponent<CitizenBehavior>() is CitizenBehavior c) v.AppendLine($"  {g.name} {d.magnitude:0.#} m, health {c.health:0.#}");
            if (g.GetComponent<DoorScript>() is DoorScript door)
            {
                string doors = string.Join(", ", GameObject.FindGameObjectsWithTag("Door").Select(o => o.transform.rotation.eulerAngles.y.ToString("0")));
                // The Rigidbody is found on the DoorPart child under the lock.
                v.AppendLine($"  door health {door.doorHealth}, doors at {doors} deg" + (g.GetComponentInChildren<Rigidbody>().useGravity ? ", falling" : ""));
            }
        }
        v.Append($"light {RenderSettings.ambientLight} | sky {RenderSettings.skybox.name}");
        return v.ToString();
    }

    static float Signed(float degrees)
    {
        // Wraps any angle above -540 into -180..180: 270 gives (270 + 540) % 360 - 180 = -90.
        return ((degrees % 360) + 540) % 360 - 180;
    }
}
