/*
 * Builds scene 3 in code: Build creates every object the scripts reach, fills their public fields,
 * and keeps the player, level handler, level object and run button in static fields that Program
 * reads afterwards. Make is the single place objects are created, named, tagged, parented and
 * activated; Zombie and Script<T> build on it. Order inside Build matters: LevelObject must exist
 * before the first Script<T> call, and components that fetch siblings in Start go on the object
 * holding those siblings. Objects that several levels use, such as the six zombies, the flying
 * zombie, the civilian and the cars, are built once and handed to each level script.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene as Unity would load it, built in code through the engine stand-in: what the
/// scripts find, look up or are handed, with their inspector values, and plain placeholders for
/// art. Prefabs are inactive objects; level objects wait inactive until their level shows them.
/// </summary>
public static class GameplayScene
{
    /// <summary>
    /// The only scene Build fills; Program loads this index, and Menu only changes the message
    /// printed for other indexes.
    /// </summary>
    public const int Index = 3;
    public const int Menu = 2;
    /// <summary>
    /// Set by Build(Index) and read by Program: RunButton is passed to ButtonClicks.Run and
    /// LevelObject is read by View. They stay null until the first Build(3), and a Build of another
    /// index leaves the previous values in place.
    /// </summary>
    public static GameObject LevelHandler, Player, LevelObject, RunButton;

    /// <summary>
    /// Ten statements, handed to ScriptEnabler below alongside the ten class names.
    /// </summary>
    public static readonly string[] Missions =
    {
        "Save the civilian from the zombies.",
        "Clear the street before the flying zombies come.",
        "Kill every zombie, then follow the arrow.",
        "Protect the civilian and clear the area.",
        "Survive the horde.",
        "Watch the sky: some of them fly.",
        "Hold the road until the horde is gone.",
        "Keep the zombies from breaking the door.",
        "Hold the door once more.",
        "Look around the town.",
    };

    public static void Build(int scene)
    {
        if (scene != Index)
        {
            // For example, Build(2) prints "scene 2 is the menu, which this code doesn't hold: the
            // scene is empty" and creates nothing.
            Console.WriteLine("scene " + scene + (scene == Menu ? " is the menu, which" : ", which") + " this code doesn't hold: the scene is empty");
            return;
        }
        // Program's View prints both the ambient light and the skybox name, so later sky changes
        // by a level can be seen there.
        RenderSettings.ambientLight = new Color(0.8f, 0.8f, 0.8f, 1);
        RenderSettings.skybox = new Material { name = "DefaultSky" };

        GameObject canvas = Make("Canvas", Vector3.zero);
        GameObject objective = Make("ObjectivePanel", Vector3.zero, canvas);
        Text missionText = Make("MissionText", Vector3.zero, objective).AddComponent<Text>();
        // The HUD starts inactive, so RunButton and JoyStick under it are hidden in the hierarchy
        // until something activates HudPanel.
        GameObject hud = Make("HudPanel", Vector3.zero, canvas, false);
        RunButton = Make("RunButton", Vector3.zero, hud);
        RunButton.AddComponent<Image>();

        Player = Make("Player", Vector3.zero, null, true, "Player");
        Player.AddComponent<CharacterController>();
        Player.AddComponent<Animator>();
        Player.AddComponent<moveCamera>();
        Player.AddComponent<PlayerHealth>();
        Player.AddComponent<FPSController>();
        FPSInputController input = Player.AddComponent<FPSInputController>();
        // Areas are in GUI coordinates (y down) and are computed from the screen size once, here.
        // At 1920x1080 the move area is Rect(0, 594, 576, 486), the bottom-left corner. Shoot is
        // the same band on the right, and zoom is a strip from 496.8 to 583.2 just above it.
        // touchAim keeps a zero-size Rect.
        input.touchMove = new TouchScreenVal { ButtonArea = new Rect(0, Screen.height * 0.55f, Screen.width * 0.3f, Screen.height * 0.45f) };
        input.touchAim = new TouchScreenVal();
        input.touchShoot = new TouchScreenVal { ButtonArea = new Rect(Screen.width * 0.7f, Screen.height * 0.55f, Screen.width * 0.3f, Screen.height * 0.45f) };
        input.touchZoom = new TouchScreenVal { ButtonArea = new Rect(Screen.width * 0.7f, Screen.height * 0.46f, Screen.width * 0.3f, Screen.height * 0.08f) };
        input.hand = Make("Hand", Vector3.zero, canvas);
        input.aimText = Make("AimText", Vector3.zero, canvas);
        // The MainCamera tag is what Camera.main searches for, so the camera 1.6 up on the player
        // is the one the game finds.
        Make("Camera", new Vector3(0, 1.6f, 0), Player, true, "MainCamera").AddComponent<Camera>();

        LevelHandler = Make("LevelHandler", Vector3.zero);
        ButtonClicks buttons = LevelHandler.AddComponent<ButtonClicks>();
        buttons.player = Player;
        buttons.HudPanel = hud;
        buttons.PausePanel = Make("PausePanel", Vector3.zero, canvas, false);
        buttons.LevelCompletePanel = Make("LevelCompletePanel", Vector3.zero, canvas, false);
        buttons.FailedPanel = Make("FailedPanel", Vector3.zero, canvas, false);
        buttons.objectivePanel = objective;
        buttons.arrowIndicator = Make("ArrowIndicator", Vector3.zero, canvas, false);
        buttons.joyStickP = Make("JoyStick", Vector3.zero, hud);
        buttons.runToggleImage = new[] { new Sprite { name = "RunSprite" }, new Sprite { name = "WalkSprite" } };
        buttons.AppleAppId = "000000000";
        // ScoreScript fetches ButtonClicks and SoundPlayerScript fetches AudioSource from their
        // own object in Start, so both must sit on LevelHandler next to these components.
        LevelHandler.AddComponent<ScoreScript>();
        LevelHandler.AddComponent<AudioSource>();
        SoundPlayerScript sound = LevelHandler.AddComponent<SoundPlayerScript>();
        sound.runWalkToggleSound = new AudioClip { name = "RunWalkToggle" };
        sound.buttonClickSound = new AudioClip { name = "ButtonClick" };

        // Eight spawn points on a ring of 12 around the player's first place.
        for (int i = 0; i < 8; i++)
        {
            // Steps of 45 degrees: i = 0 gives (0, 0, 12) and i = 2 gives sin(pi/2) = 1, so (12,
            // 0, 0); every point is tagged genPos.
            double angle = i * Math.PI / 4;
            Make("SpawnPoint" + i, new Vector3((float)(12 * Math.Sin(angle)), 0, (float)(12 * Math.Cos(angle))), null, true, "genPos");
        }

        // One array of six zombies, all inactive at the origin; the same array is handed to levels
        // 1 to 7, so they all work on the same six objects.
        GameObject[] zombies = new GameObject[6];
        for (int i = 0; i < zombies.Length; i++)
        {
            zombies[i] = Zombie("Zombie" + i, Vector3.zero, false);
        }
        GameObject flyZombie = Zombie("FlyingZombie", Vector3.zero, false);
        GameObject civilian = Make("Civilian", new Vector3(0, 0, 6), null, false, "Civilian");
        civilian.AddComponent<CitizenBehavior>();
        civilian.AddComponent<SphereCollider>().center = new Vector3(0, 1, 0);
        // Both cars start inactive; their temp vectors are mirror images, (0, 0, 4) and (0, 0,
        // -4), matching their mirrored places.
        GameObject car = Make("Car", new Vector3(-6, 0, -20), null, false);
        car.AddComponent<AnimationScript>().temp = new Vector3(0, 0, 4);
        GameObject secondCar = Make("SecondCar", new Vector3(6, 0, 20), null, false);
        secondCar.AddComponent<AnimationScript>().temp = new Vector3(0, 0, -4);

        // Must come before the first Script<T> call, which adds its component to LevelObject.
        LevelObject = Make("Level", Vector3.zero);
        ScriptEnabler enabler = LevelObject.AddComponent<ScriptEnabler>();
        // Both arrays hold ten entries. The eighth and ninth names are the same class, and only
        // one ZombieLevelController component is added below.
        enabler.allClassesName = new[] { "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "ZombieLevelController", "ZombieLevelController", "Level10" };
        enabler.allMissionStatments = Missions;
        enabler.missionText = missionText;

        Level1 level1 = Script<Level1>();
        level1.levelData = Make("Level1Data", Vector3.zero, null, false);
        level1.zombie = zombies;
        // Kept apart from the shared array; it is built inactive at (5, 0, 9).
        level1.SpecialZombie = Zombie("SpecialZombie", new Vector3(5, 0, 9), false);
        level1.civilian = civilian;

        Level2 level2 = Script<Level2>();
        // Unlike the other levels, level 2 takes a Transform for newPosition and the player's
        // Transform as well.
        level2.newPosition = Make("Level2Start", new Vector3(0, 0, -3)).transform;
        level2.player = Player.transform;
        level2.levelData = Make("Level2Data", Vector3.zero, null, false);
        level2.zombie = zombies;
        level2.flyZombie = flyZombie;
        level2.car = car;
        level2.slander = Make("Slander", new Vector3(-8, 0, 14), null, false);

        Level3 level3 = Script<Level3>();
        // Level 3 gets two night skies and level 4 two day skies.
        level3.allSkyBox = new[] { new Material { name = "NightSky1" }, new Material { name = "NightSky2" } };
        level3.newPosition = Make("Level3Start", new Vector3(3, 0, 0));
        level3.levelData = Make("Level3Data", Vector3.zero, null, false);
        level3.zombie = zombies;
        level3.flyZombie = flyZombie;

        Level4 level4 = Script<Level4>();
        level4.allSkyBox = new[] { new Material { name = "DaySky1" }, new Material { name = "DaySky2" } };
        level4.newPosition = Make("Level4Start", new Vector3(-3, 0, 0));
        level4.levelData = Make("Level4Data", Vector3.zero, null, false);
        level4.zombie = zombies;
        level4.civilian = civilian;

        Level5 level5 = Script<Level5>();
        level5.newPosition = Make("Level5Start", new Vector3(0, 0, 3));
        level5.levelData = Make("Level5Data", Vector3.zero, null, false);
        level5.zombie = zombies;

        Level6 level6 = Script<Level6>();
        level6.newPosition = Make("Level6Start", new Vector3(2, 0, 2));
        level6.levelData = Make("Level6Data", Vector3.zero, null, false);
        level6.zombie = zombies;
        level6.flyZombie = flyZombie;

        Level7 level7 = Script<Level7>();
        level7.newPosition = Make("Level7Start", new Vector3(-2, 0, -2));
        level7.levelData = Make("Level7Data", Vector3.zero, null, false);
        level7.zombie = zombies;
        level7.car = car;
        level7.SecondCar = secondCar;

        // The door level: a lock with a falling part, and two doors that open when it breaks.
        ZombieLevelController doorLevel = Script<ZombieLevelController>();
        doorLevel.newPosition = Make("DoorLevelStart", new Vector3(0, 0, -11));
        doorLevel.levelData = Make("DoorLevelData", Vector3.zero, null, false);
        // This level has its own array of one zombie, the only one built with ZombieBreakingDoor.
        doorLevel.zombie = new[] { Zombie("DoorZombie", Vector3.zero, true) };
        // Though active itself, the lock sits under the inactive level data, so it stays out of
        // the active hierarchy until that data is shown. View finds it through its DoorScript.
        GameObject lockObject = Make("Lock", new Vector3(0, 0, -9), doorLevel.levelData, true, "lock");
        lockObject.AddComponent<DoorScript>();
        // View reports "falling" once this child's Rigidbody has useGravity turned on; it starts
        // off.
        Make("DoorPart", new Vector3(0, 1, -9), lockObject).AddComponent<Rigidbody>().useGravity = false;
        // Both doors carry the Door tag, which View uses to list their angles. Their opening
        // scripts start disabled.
        Make("LeftDoor", new Vector3(-1, 0, -9), doorLevel.levelData, true, "Door").AddComponent<doorOpeningScript>().enabled = false;
        Make("RightDoor", new Vector3(1, 0, -9), doorLevel.levelData, true, "Door").AddComponent<doorOpeningScript>().enabled = false;

        // Level 10 gets a component with no fields set.
        Script<Level10>();
    }

    /// <summary>
    /// The tag is set at creation and SetActive comes last, after parent and position. A null
    /// parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = position;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Every level script goes on LevelObject and starts disabled.
    /// </summary>
    static T Script<T>() where T : MonoBehaviour, new()
    {
        T script = LevelObject.AddComponent<T>();
        script.enabled = false;
        return script;
    }

    /// <summary>A zombie, inactive: the prefabs are copied, the special zombie is shown where it stands.</summary>
    static GameObject Zombie(string name, Vector3 position, bool breaksDoor)
    {
        // Every zombie is tagged Enemy and built inactive. The sphere of radius 1, raised 1 unit,
        // is the shape the raycast tests against.
        GameObject z = Make(name, position, null, false, "Enemy");
        z.AddComponent<Health>();
        z.AddComponent<NavMeshAgent>().speed = 1;
        z.AddComponent<Animation>();
        SphereCollider body = z.AddComponent<SphereCollider>();
        body.center = new Vector3(0, 1, 0);
        body.radius = 1;
        string[] idle = { "idle" };
        // The door zombie gets a walk clip and ZombieBreakingDoor. The others get a run clip and
        // ZombieChasingCivilian, with the same idle, attack and eat clips and an attack distance
        // of 1.5.
        if (breaksDoor)
        {
            ZombieBreakingDoor s = z.AddComponent<ZombieBreakingDoor>();
            s.idleAnimationName = idle;
            s.walkAnimationName = "walk";
            s.attackAnimationName = "attack";
            s.eatingAnimationName = "eat";
            s.miniMumattackDistance = 1.5f;
        }
        else
        {
            ZombieChasingCivilian s = z.AddComponent<ZombieChasingCivilian>();
            s.idleAnimationName = idle;
            s.runAnimationName = "run";
            s.attackAnimationName = "attack";
            s.eatingAnimationName = "eat";
            s.miniMumattackDistance = 1.5f;
        }
        return z;
    }
}
