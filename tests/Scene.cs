// Loads the example host's scenes on a clean engine; the engine stand-in is global, so the
// tests run one at a time.
using System.IO;
using PlatformerPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    public static void Load(string name, bool keepPrefs = false)
    {
        if (!keepPrefs) PlayerPrefs.FilePath = Path.GetTempFileName();
        UnityEngine.Input.ReleaseAll();
        UnityEngine.Input.JoystickNames = new string[0];
        Application.platform = RuntimePlatform.WindowsPlayer;
        TimeManager.Instance.Paused = false;
        Steamworks.SteamUserStats.Unlocked.Clear();
        Engine.Loader = Host.Build;
        Engine.Load(name);
        Engine.Step();
    }

    /// <summary>What the scripts and stand-ins print while the action runs.</summary>
    public static string Output(System.Action action)
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try { action(); }
        finally { System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true }); }
        return output.ToString();
    }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
