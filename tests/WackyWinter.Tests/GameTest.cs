using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: the scripts' statics as at the start, its own persistentDataPath, the console captured,
// and the example's host started at the intro.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Filled only on the first Restart, so every later test gets the values from the very start,
    /// not those a test before it left.
    /// </summary>
    static List<(FieldInfo field, object value)> statics;
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "wackywinter-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Console.SetOut(log);
        Restart();
    }

    // a new run of the program on the same device: the statics as at the start, the host at the intro
    protected void Restart()
    {
        // Only non-generic types without a namespace; consts and readonly fields are skipped, so
        // those are never reset.
        statics ??= typeof(GameMode).Assembly.GetTypes().Where(t => t.Namespace == null && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
        // An object held by a field is put back as the same object, so changes made inside it
        // survive.
        foreach (var (field, value) in statics) field.SetValue(null, value);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        // Cleared each time so a test starts signed out; one that needs sign-in sets
        // PlayGamesPlatform.signedIn after Restart.
        Environment.SetEnvironmentVariable("PLAY_GAMES_SIGNED_IN", null);
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    // the example's commands, one after another; the last report
    protected string Run(params string[] commands)
    {
        string report = "";
        // Only the last report is kept; no commands gives an empty string.
        foreach (string c in commands) report = Host.Run(c);
        return report;
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static GameMode Game { get { return Find<GameMode>(); } }

    protected static bool Active(string name) { return GameObject.Find(name) != null; }

    // from the intro to GameWorld, through its first frame
    protected void ToGameWorld() { Run("click SwipeScreenController.loadGame", "wait 1"); }

    // a player whose tutorial is done, back in GameWorld
    protected void ReturningPlayer()
    {
        ToGameWorld();
        GlobalControl.GCtutorialCompleted = true;
        Run("click MainMenuPanelController.GoHome", "wait 1");
    }

    // a run started with Retry: the character spawned and the world moving
    protected void StartRun()
    {
        ReturningPlayer();
        Run("click MainMenuPanelController.OnRetryButton", "wait 2");
    }

    // a copy of pattern i with its root at z; its pieces lie up to 10 before it
    protected static GameObject Spawn(int pattern, float z)
    {
        GameObject copy = UnityEngine.Object.Instantiate(Game.patterns[pattern], Game.spawnPoint);
        copy.transform.position = new Vector3(0, 0, z);
        return copy;
    }

    protected static bool Playing(string sound) { return GameObject.Find(sound).GetComponent<AudioSource>().isPlaying; }

    protected static string Label(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    // pattern 0 has a blocker in the centre lane 5 before its root; waits for the game over's first panel
    protected void DieWith(int kills)
    {
        GameMode.killCount = kills;
        Spawn(0, 3);
        // At most 100 frames; if none of the panels opens, the loop just ends and the test's
        // asserts decide.
        for (int i = 0; i < 100 && !new[] { "ContinuePanel", "HighScorePanel", "DeathPanel" }.Any(Active); i++) Run("wait 1");
    }
}
