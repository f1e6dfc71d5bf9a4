/*
 * Each test resets the game with Program.Start, passing command-line style options for level,
 * sound and platform, then drives it with text commands through Program.Command and checks the
 * scene that Host holds. The helpers read that scene: spawned enemies are found by the "(Clone)"
 * suffix that Object.Instantiate gives each copied root, and the player, buttons and speed come
 * from objects GameplayScene exposes. Host keeps the scene, timers, touches and log sink in static
 * fields, which is why the assembly turns off parallel test runs. Lines sent to Host.Log are
 * collected so assertions can look for sound cues, animator triggers and opened URLs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scene loaded through the engine stand-in, typed
/// commands clicking buttons and setting touches.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for every test, so this list starts empty each time, but later
    /// Program.Start calls in the same test do not clear it.
    /// </summary>
    readonly List<string> log = new List<string>();

    public GameTests()
    {
        Host.Log = log.Add;
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    static GameObject[] Clones()
    {
        // Copy gives children their original names, so only each instantiated root matches, one
        // entry per spawned object; Host.scene keeps creation order, so Last() is the newest.
        return Host.Scene.Where(g => g.activeInHierarchy && g.name.EndsWith("(Clone)")).ToArray();
    }

    static void KillAll()
    {
        // The array is taken before any hit, so enemies that lose their tag while dying do not
        // disturb the loop; each enemy gets two Damage calls back to back.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            enemy.GetComponent<Health>().Damage();
            enemy.GetComponent<Health>().Damage();
        }
    }

    static void WaitUntil(Func<bool> done)
    {
        // Gives up after 120 one-second waits without failing, so the assertion that follows is
        // what reports a condition that never came true.
        for (int i = 0; i < 120 && !done(); i++) Run("wait 1");
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so a missing or inactive spawn point ends in a
    /// NullReferenceException rather than an assertion failure.
    /// </summary>
    static Vector3 SpawnPoint(int i) { return GameObject.Find("SpawnPoint" + i).transform.position; }
    static ButtonClicks Buttons { get { return GameplayScene.LevelHandler.GetComponent<ButtonClicks>(); } }
    static Transform Player { get { return GameplayScene.Player.transform; } }
    static float Speed { get { return GameplayScene.Player.GetComponent<moveCamera>().movementSpeed; } }
    static float Yaw { get { return Player.rotation.eulerAngles.y; } }
    /// <summary>
    /// A positive x rotation tilts forward downward, so looking up 60 degrees reads as 300 and
    /// gives (360 - 300) % 360 = 60; a level view reads 0, and % 360 keeps it 0 instead of 360.
    /// </summary>
    static float Pitch { get { return (360 - Player.rotation.eulerAngles.x) % 360; } }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // A distance below 0.02 instead of exact equality, since these positions come from many
        // frames of float math.
        Assert.True((expected - actual).magnitude < 0.02f, $"expected {expected}, got {actual}");
    }

    [Fact]
    public void StartingALevelEnablesItsScriptShowsItsMissionSetsTheVolumeAndKeepsTimeFrozen()
    {
        Program.Start("--level", "2", "--sound", "0.5");
        Assert.True(GameplayScene.LevelObject.GetComponent<Level2>().enabled);
        Assert.False(GameplayScene.LevelObject.GetComponent<Level1>().enabled);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0, Time.timeScale);
        // A start without options falls back to level 1 and a volume of 1, so settings from the
        // previous start do not carry over.
        Program.Start();
        Assert.True(GameplayScene.LevelObject.GetComponent<Level1>().enabled);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PlayRunsTimeSoZombiesMoveAndTimedSpawnsFire()
    {
        Program.Start("--level", "1");
        GameObject zombie = Clones()[0];
        Vector3 before = zombie.transform.position;
        // With timeScale 0, Host.Frame makes deltaTime and the clock's increase 0, so the zombie
        // keeps its exact position and no Invoke timer comes due.
        Run("wait 3");
        Assert.Equal(before, zombie.transform.position);
        Run("play", "wait 1");
        Assert.False(Buttons.objectivePanel.activeSelf);
        Assert.True(Buttons.HudPanel.activeSelf);
        Assert.NotEqual(before, zombie.transform.position);
        // Fifteen seconds of play add exactly one clone to level 1's four, and the newest one must
        // appear within 13 units of the player.
        Run("wait 14");
        GameObject flyer = Clones().Last();
        Assert.Equal(5, Clones().Length);
        Assert.True(Vector3.Distance(flyer.transform.position, Player.position) < 13);
    }

    [Theory]
    [InlineData(1, 4, 6, false, "SpecialZombie Civilian", "DefaultSky")]
    [InlineData(2, 4, 6, true, "Car Slander", "DefaultSky")]
    [InlineData(3, 4, 7, true, "", "NightSky")]
    [InlineData(4, 6, 7, true, "", "DaySky")]
    [InlineData(5, 4, 6, true, "", "DefaultSky")]
    [InlineData(6, 4, 6, true, "", "DefaultSky")]
    [InlineData(7, 4, 6, true, "Car SecondCar", "DefaultSky")]
    [InlineData(8, 4, 8, true, "Lock", "DefaultSky")]
    [InlineData(9, 4, 8, true, "Lock", "DefaultSky")]
    [InlineData(10, 0, 0, false, "", "DefaultSky")]
    public void EachLevelSpawnsOnDistinctPointsMovesThePlayerAndShowsItsObjects(int level, int spawned, int points, bool moved, string shown, string sky)
    {
        // Each row gives the level, how many distinct places clones occupy, how many spawn points
        // (SpawnPoint0 up to points - 1) they may use, whether the player starts away from the
        // origin, objects that must be active, and the skybox name's prefix.
        Program.Start("--level", level.ToString());
        Vector3[] at = Clones().Select(c => c.transform.position).ToArray();
        // Counting distinct positions checks that the clones occupy exactly that many different
        // points.
        Assert.Equal(spawned, at.Distinct().Count());
        Assert.All(at, p => Assert.Contains(p, Enumerable.Range(0, points).Select(SpawnPoint)));
        Assert.Equal(moved, Player.position != Vector3.zero);
        Assert.All(shown.Split(' ', StringSplitOptions.RemoveEmptyEntries), name => Assert.NotNull(GameObject.Find(name)));
        Assert.StartsWith(sky, RenderSettings.skybox.name);
        // Missions is indexed from 0, so level n shows Missions[n - 1].
        Assert.Equal(GameplayScene.Missions[level - 1], GameplayScene.LevelObject.GetComponent<ScriptEnabler>().missionText.text);
    }

    [Theory]
    [InlineData(1, true, 1)]
    [InlineData(2, true, 3)]
    [InlineData(3, true, 4)]
    [InlineData(4, true, 4)]
    [InlineData(5, true, 8)]
    [InlineData(6, true, 5)]
    [InlineData(7, true, 10)]
    [InlineData(8, true, 24)]
    [InlineData(2, false, 0)]
    [InlineData(3, false, 0)]
    [InlineData(4, false, 0)]
    [InlineData(5, false, 0)]
    [InlineData(6, false, 0)]
    [InlineData(7, false, 0)]
    [InlineData(8, false, 4)]
    public void TimedSpawnsStopAtTheirCapAndWhileTooManyEnemiesStand(int level, bool killing, int extra)
    {
        Program.Start("--level", level.ToString());
        int first = Clones().Length;
        Run("play");
        // Each of the 40 rounds optionally kills every enemy, then lets a second pass; extra is
        // the net change in active clones. With killing, level 1 adds 1 and level 8 adds 24;
        // without it, levels 2 to 7 add none while level 8 still adds 4.
        for (int i = 0; i < 40; i++)
        {
            if (killing) KillAll();
            Run("wait 1");
        }
        Assert.Equal(first + extra, Clones().Length);
    }

    [Fact]
    public void Level3DarkensTheLightAndOnlyItShowsTheArrowOnceNoEnemyIsLeft()
    {
        // Level 10 spawns no enemies, yet its arrow stays hidden, while on level 3 the arrow
        // appears only after KillAll and another second.
        Program.Start("--level", "10");
        Run("play", "wait 2");
        Assert.False(Buttons.arrowIndicator.activeSelf);
        Program.Start("--level", "3");
        // The Color32 converts through Color's implicit operator, each byte divided by 255; Color
        // defines no ==, so Assert.Equal falls back to ValueType.Equals over the four floats.
        Assert.Equal((Color)new Color32(23, 22, 21, 255), RenderSettings.ambientLight);
        Run("play", "wait 2");
        Assert.False(Buttons.arrowIndicator.activeSelf);
        KillAll();
        Run("wait 1");
        Assert.True(Buttons.arrowIndicator.activeSelf);
    }

    [Fact]
    public void TheDoorLevelSpawnsOnPointZeroTooAcrossStarts()
    {
        HashSet<Vector3> used = new HashSet<Vector3>();
        // Positions vary between starts, so 40 starts are pooled to make it likely that point 0
        // appears; the HashSet compares positions exactly through Vector3.Equals.
        for (int i = 0; i < 40; i++)
        {
            Program.Start("--level", "8");
            used.UnionWith(Clones().Select(c => c.transform.position));
        }
        Assert.Contains(SpawnPoint(0), used);
    }

    [Fact]
    public void FireDamagesTheZombieInSightTillItIsDeadAndHeldStillWhileThePlayerStandsStill()
    {
        Program.Start("--level", "2");
        Run("play", "wait 2");
        GameObject zombie = Clones()[0];
        // Places the zombie two units along +z from the player instead of waiting for it to walk
        // there.
        zombie.transform.position = Player.position + new Vector3(0, 0, 2);
        Run("fire");
        Assert.Equal(50, zombie.GetComponent<Health>().health);
        Assert.Equal(0, Speed);
        Run("fire");
        Assert.Equal("Untagged", zombie.tag);
        Vector3 still = zombie.transform.position;
        Run("wait 0.8");
        Assert.Equal(0, Speed);
        // Speed is still 0 at 0.8 s and back to the walking 2 by 1 s after the second shot, so the
        // hold ends between those marks, while the dead zombie stays put.
        Run("wait 0.2");
        Assert.Equal(2, Speed);
        Assert.Equal(still, zombie.transform.position);
    }

    [Fact]
    public void RunTogglesSpeedAndSpriteAndFireWhileRunningGetsRunningBack()
    {
        Program.Start();
        Run("play", "run");
        Assert.Equal(5, Speed);
        Assert.Equal("RunSprite", GameplayScene.RunButton.GetComponent<Image>().sprite.name);
        Assert.Contains("sound: RunWalkToggle", log);
        Run("run");
        Assert.Equal(2, Speed);
        Assert.Equal("WalkSprite", GameplayScene.RunButton.GetComponent<Image>().sprite.name);
        // Firing while running holds the player, and a second later the speed returns to the
        // running 5, not the walking 2.
        Run("run", "fire", "wait 1");
        Assert.Equal(5, Speed);
    }

    [Fact]
    public void JumpTriggersThePlayersAnimator()
    {
        Program.Start();
        Run("jump");
        Assert.Contains("Player: animator trigger jump", log);
    }

    [Fact]
    public void PauseFreezesTimeAndPendingTimersUntilResume()
    {
        Program.Start("--level", "1");
        Run("play", "fire", "pause");
        Assert.True(Buttons.PausePanel.activeSelf);
        Assert.False(Buttons.HudPanel.activeSelf);
        Assert.False(Buttons.joyStickP.activeSelf);
        Assert.Contains("sound: ButtonClick", log);
        int spawned = Clones().Length;
        // Twenty paused seconds outlast the 15 s in which level 1 gained a clone during play, yet
        // nothing spawns and the hold from fire never ends, because the clock only advances with
        // scaled time.
        Run("wait 20");
        Assert.Equal(0, Speed);
        Assert.Equal(spawned, Clones().Length);
        Run("resume");
        Assert.False(Buttons.PausePanel.activeSelf);
        Assert.True(Buttons.HudPanel.activeSelf);
        Assert.True(Buttons.joyStickP.activeSelf);
        Run("wait 1");
        // One second after resuming, the hold from the earlier fire has ended and the walking
        // speed 2 is back.
        Assert.Equal(2, Speed);
    }

    [Fact]
    public void HomeResetsTimeAndVolumeAndLoadsTheMenu()
    {
        Program.Start("--sound", "0.3");
        Run("play", "pause", "home");
        Assert.Equal(GameplayScene.Menu, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Once the menu is loaded, Find searches only Host's new scene list, so objects from the
        // gameplay scene can no longer be found.
        Assert.Null(GameObject.Find("LevelHandler"));
    }

    [Fact]
    public void ReplayStartsTheLevelOver()
    {
        Program.Start("--level", "2");
        Run("play", "wait 3", "replay");
        Assert.Equal(GameplayScene.Index, Application.loadedLevel);
        Assert.True(Buttons.objectivePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(4, Clones().Length);
        // Matches the level 2 row of the spawn theory: four clones on points 0 to 5, fresh after
        // the reload.
        Assert.All(Clones(), c => Assert.Contains(c.transform.position, Enumerable.Range(0, 6).Select(SpawnPoint)));
    }

    [Fact]
    public void NextChapterStartsTheNextLevel()
    {
        Program.Start("--level", "4");
        Run("next");
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedLevel", 1));
        Assert.True(GameplayScene.LevelObject.GetComponent<Level5>().enabled);
    }

    [Fact]
    public void MoreAndRateOpenTheStorePagesOnPhonesOnly()
    {
        Program.Start();
        Run("more", "rate");
        // The default platform opens no store page; because the log keeps growing across the later
        // starts, the final count of 2 is Android's rate plus iPhone's more.
        Assert.DoesNotContain(log, l => l.StartsWith("open URL"));
        Program.Start("--platform", "Android");
        Run("rate");
        Assert.Contains(log, l => l.StartsWith("open URL") && l.EndsWith("id=" + Application.identifier));
        Program.Start("--platform", "IPhonePlayer");
        Run("more");
        Assert.Equal(2, log.Count(l => l.StartsWith("open URL")));
    }

    [Fact]
    public void ZombiesKillTheCivilianThenThePlayerAndTheMissionFails()
    {
        Program.Start("--level", "1");
        CitizenBehavior civilian = GameObject.Find("Civilian").GetComponent<CitizenBehavior>();
        PlayerHealth player = Player.GetComponent<PlayerHealth>();
        Run("play");
        // Each wait lasts at most 120 s of game time; a dead civilian is left Untagged like a dead
        // zombie, and 0.1 s after the player dies the failed panel has replaced the HUD.
        WaitUntil(() => civilian.healthVal() <= 0);
        Assert.Equal("Untagged", civilian.tag);
        WaitUntil(() => player.healthValue <= 0);
        Run("wait 0.1");
        Assert.True(Buttons.FailedPanel.activeSelf);
        Assert.False(Buttons.HudPanel.activeSelf);
    }

    [Fact]
    public void ZombiesBreakTheDoorWhichFallsOpensTheDoorsAndFailsTheMission()
    {
        Program.Start("--level", "8");
        DoorScript door = GameObject.FindGameObjectWithTag("lock").GetComponent<DoorScript>();
        Run("play");
        WaitUntil(() => door.doorHealth <= 0);
        // The door's health must end at exactly 0, not below.
        Assert.Equal(0, door.doorHealth);
        Assert.True(GameObject.Find("DoorPart").GetComponent<Rigidbody>().useGravity);
        Run("wait 2");
        // With precision 1, xUnit rounds both values to one decimal place, so each door's yaw must
        // be within about 0.05 of 90, not within 1.
        Assert.All(GameObject.FindGameObjectsWithTag("Door"), d => Assert.Equal(90, d.transform.rotation.eulerAngles.y, 1));
        Assert.True(Buttons.FailedPanel.activeSelf);
    }

    [Fact]
    public void TheDoorOpensOnceAndAZombieBeyondItsAlertDistanceIdles()
    {
        Program.Start("--level", "8");
        Run("play", "wait 3");
        GameObject zombie = Clones()[0];
        // Puts the zombie 25 units past the Lock along +z; from there it must play idle and stay
        // where it is.
        zombie.transform.position = GameObject.Find("Lock").transform.position + new Vector3(0, 0, 25);
        Run("wait 1");
        Assert.Equal("idle", zombie.GetComponent<Animation>().nowPlaying);
        Vector3 idle = zombie.transform.position;
        DoorScript door = GameObject.Find("Lock").GetComponent<DoorScript>();
        // 150 damage turns the door-opening script on; once the test turns it off, 10 more damage
        // must not turn it on again.
        door.DoorDamage(150);
        GameObject leftDoor = GameObject.Find("LeftDoor");
        Assert.True(leftDoor.GetComponent<doorOpeningScript>().enabled);
        leftDoor.GetComponent<doorOpeningScript>().enabled = false;
        door.DoorDamage(10);
        Assert.False(leftDoor.GetComponent<doorOpeningScript>().enabled);
        Run("wait 1");
        Assert.Equal(idle, zombie.transform.position);
    }

    [Fact]
    public void LookTurnsTheViewSmoothlyClampsThePitchAndTheTutorialEnds()
    {
        Program.Start();
        Run("play", "look 100 0", "wait 0.02");
        // A look of 100 turns the yaw gradually: after 0.02 s it is only partway (1 to 29), and
        // after 2 s it reads 30 to one decimal place; the pitch stops at 60 even for a look of
        // 1000.
        Assert.InRange(Yaw, 1, 29);
        Run("wait 2");
        Assert.Equal(30, Yaw, 1);
        Run("look 0 1000", "wait 2");
        Assert.Equal(60, Pitch, 1);
        Assert.True(GameObject.Find("Hand") != null);
        Run("wait 4");
        Assert.Null(GameObject.Find("Hand"));
        Assert.Null(GameObject.Find("AimText"));
        // Host.boxes holds only the last frame's GUI.Box rects, so exactly one box is drawn per
        // frame once the hand and aim text are gone.
        Assert.Single(Host.boxes);
        FPSController fps = Player.GetComponent<FPSController>();
        fps.FPSCamera.transform.localPosition += new Vector3(0, 0, 1);
        Run("wait 0.02");
        // The 1-unit camera shift appears in positionDif on the next step and is gone on the steps
        // after, as if the difference is taken against the previous step's position.
        Near(new Vector3(0, 0, 1), fps.positionDif);
        Run("wait 0.02");
        Near(Vector3.zero, fps.positionDif);
        Run("wait 0.02");
        Near(Vector3.zero, fps.positionDif);
    }

    [Fact]
    public void StunTiltsAndDecaysAndNoiseSwaysTheViewUnlessTheBreathIsHeld()
    {
        Program.Start();
        Run("play");
        FPSController fps = Player.GetComponent<FPSController>();
        fps.Stun(10);
        Run("wait 0.02");
        // Stun(10) tilts the view up, and one short step later the pitch reads 9.5 to two decimal
        // places; within 2 s it is back to 0.
        Assert.Equal(9.5f, Pitch, 2);
        Run("wait 2");
        Assert.Equal(0, Pitch, 1);
        fps.Noise = true;
        Run("wait 3");
        Assert.NotEqual(0, Yaw);
        // Holdbreath(0) stops the sway: after a second to settle, the yaw holds to one decimal
        // place over the next 2 s.
        fps.Holdbreath(0);
        Run("wait 1");
        float held = Yaw;
        Run("wait 2");
        Assert.Equal(held, Yaw, 1);
    }

    [Fact]
    public void MoveWalksTheWayThePlayerFacesAtTheWalkOrRunSpeed()
    {
        Program.Start();
        Run("play", "move 0 1");
        Vector3 from = Player.position;
        Run("wait 1");
        // Walking moves the player 2 along +z in one second; running moves it 5.
        Near(from + new Vector3(0, 0, 2), Player.position);
        Run("run");
        from = Player.position;
        Run("wait 1");
        Near(from + new Vector3(0, 0, 5), Player.position);
        Run("run", "move 0 0", "look 300 0", "wait 2", "move 1 1");
        from = Player.position;
        Run("wait 1");
        // The expected step is 2 units along (1, 0, -1), forward plus right for a player whose yaw
        // is 90, with the diagonal input shortened to length 1.
        Near(from + new Vector3(1.414f, 0, -1.414f), Player.position);
    }

    [Fact]
    public void MoveShapesItsInput()
    {
        Program.Start();
        FPSController fps = Player.GetComponent<FPSController>();
        // Short input shrinks (0.5 gives 0.25, as if scaled by its own length), while long input
        // is cut to length 1: (3, 0, 4) has length 5 and gives (0.6, 0, 0.8).
        fps.Move(new Vector3(0.5f, 0, 0));
        Near(new Vector3(0.25f, 0, 0), fps.direction);
        fps.Move(new Vector3(3, 0, 4));
        Near(new Vector3(0.6f, 0, 0.8f), fps.direction);
    }

    [Fact]
    public void TouchAreasAnswerOnlyFingersInsideThemAndPressAndReleaseOnTheirFrames()
    {
        TouchScreenVal area = new TouchScreenVal { ButtonArea = new Rect(0, 0, 100, 100) };
        // Touches count y from the bottom of the screen, so Screen.height - 25 puts the finger 25
        // below the top, inside a rect measured from the top.
        Host.touches = new[] { new Touch { position = new Vector2(75, Screen.height - 25), deltaPosition = new Vector2(3, 4), phase = TouchPhase.Began } };
        Assert.True(area.OnTouchPress());
        Assert.False(area.OnTouchRelease());
        // (0.5, 0.5) matches the finger's offset from the area's centre (50, 50) divided by the
        // half size 50, with y counted upward: 25 right and 25 above.
        Assert.Equal(new Vector2(0.5f, 0.5f), area.OnTouchDirection(false));
        Host.touches[0].phase = TouchPhase.Moved;
        // The drag keeps the touch's delta but flips y, so (3, 4) becomes (3, -4).
        Assert.Equal(new Vector2(3, -4), area.OnDragDirection(false));
        Host.touches[0].phase = TouchPhase.Ended;
        Assert.True(area.OnTouchRelease());
        Host.touches = new[] { new Touch { position = new Vector2(150, Screen.height - 25), phase = TouchPhase.Moved } };
        Assert.Equal(Vector2.zero, area.OnTouchDirection(false));
        Assert.Equal(Vector2.zero, area.OnDragDirection(false));
        // Host.touches is static and no frame runs here to clear it, so it is emptied by hand for
        // the tests that follow.
        Host.touches = new Touch[0];
    }

    [Fact]
    public void MovingObjectsGoTempUnitsASecondOfScaledTime()
    {
        Program.Start("--level", "2");
        Transform car = GameObject.Find("Car").transform;
        Vector3 from = car.position;
        Run("wait 1");
        Assert.Equal(from, car.position);
        Run("play");
        from = car.position;
        Run("wait 1");
        // Before play the car keeps its exact position; after play it advances 4 along +z per
        // second.
        Near(from + new Vector3(0, 0, 4), car.position);
    }
}
