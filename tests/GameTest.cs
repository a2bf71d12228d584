/*
 * Base class for the xUnit tests. Each test object sends console output to a buffer, starts the
 * game on its own temporary data folder, and moves it forward by advancing engine time. Helpers
 * reach the menu or the game scene through timed waits, count how often an event is raised, and
 * find objects by name. The shooting helpers hold the slingshot, steer through the joystick axis
 * and release it. Because engine state and the console are shared by all tests, parallel runs are
 * turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, a fresh data folder and a fixed Random seed, with the
/// scenes of example/Scenes.cs, and reads what the stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The Guid gives every test its own folder, so the recursive delete in Dispose touches no
    /// other test's files.
    /// </summary>
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "slingshot-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The original writer is kept so Dispose can restore it. Until then, everything printed goes
    /// into output and is read through Printed.
    /// </summary>
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        // The redirect comes before Restart, so what the splash prints in its first frame is
        // captured too.
        Console.SetOut(output);
        Restart();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }

    /// <summary>A new run of the game on the same data folder.</summary>
    protected void Restart(RuntimePlatform platform = RuntimePlatform.LinuxEditor, string player = null)
    {
        Engine.Reset(Data);
        Application.platform = platform;
        Social.devicePlayer = player;
        // Seed 7 makes random choices repeat from run to run, so assertions that depend on them
        // stay stable.
        UnityEngine.Random.InitState(7);
        // These statics and the joystick axis outlive an engine reset, so they are cleared here.
        // Otherwise a mask, mode or aim from an earlier test or run would carry over.
        Singletone.SelectedMask = Masks.None;
        Singletone.Mask = Masks.None;
        Singletone.GameMode = GameMode.None;
        TCKInput.SetAxis("Joystick", Vector2.zero);
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        // One frame of 1/30 s lets the splash scene start before the test begins waiting.
        Engine.Frame(1f / 30f);
    }

    protected string Printed { get { return output.ToString(); } }

    /// <summary>The accounts kept by the PlayFab stand-in.</summary>
    protected JArray Cloud
    {
        get { return JArray.Parse(File.ReadAllText(Path.Combine(Data, "playfab.json"))); }
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static GameData Progress { get { return PlayFabManager.Instance.LocalGameData; } }

    protected static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    protected static GameObject Find(string name)
    {
        // First throws when no object has the name, so a missing object fails the test. When
        // several share the name, the first one in AllObjects is returned.
        return Engine.AllObjects.First(go => go.name == name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    /// <summary>
    /// The counter lives in the closure. The returned function reads its current value, so a caller
    /// can compare before and after any number of waits. The listener stays attached as long as the
    /// event itself exists.
    /// </summary>
    protected static Func<int> Count(UnityEvent raised)
    {
        int count = 0;
        raised.AddListener(() => count++);
        return () => count;
    }

    protected static void ToMenu()
    {
        // 2.5 s of engine time is enough for the splash to hand over to the main menu, and the
        // assert checks that it did.
        Wait(2.5f);
        Assert.Equal("MainMenu", Scene);
    }

    protected static void ToGame()
    {
        ToMenu();
        UIEventManager.Instance.LoadMainMenu();
        // 1.2 s covers the delay of the scene switch, which the assert confirms.
        Wait(1.2f);
        Assert.Equal("Main", Scene);
    }

    /// <summary>Holds the slingshot, steers for a second once the pointer shows, and lets go.</summary>
    protected static void Shoot(float x, float y, float settle = 1.2f)
    {
        var input = Get<InputController>("InputController");
        input.OnPointerDown();
        // The pointer shows only about 1.1 s after the press, and steering before then has no
        // effect, as the play tests check.
        Wait(1.1f);
        TCKInput.SetAxis("Joystick", new Vector2(x, y));
        Wait(1f);
        // The axis goes back to zero before release, so later frames stop steering and the next
        // shot starts from no input.
        TCKInput.SetAxis("Joystick", Vector2.zero);
        input.OnPointerUpEvent();
        Wait(settle);
    }

    protected static void ShootAtFruit()
    {
        // The play tests show that steering up and right for a second lands on the fruit, because
        // the points go up.
        Shoot(1f, 1f);
    }

    protected static void ShootAtBody()
    {
        // Steering left and slightly up hits the body, which costs a try.
        Shoot(-1f, 0.5f);
    }

    protected static void ShootAtBackdrop()
    {
        // With no steering the shot meets only the backdrop, which also costs a try.
        Shoot(0f, 0f);
    }
}
