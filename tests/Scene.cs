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

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
