using System.Reflection;
using UnityEngine;

// The first scene of a new run, as the host makes it: its prefabs and the launcher. The launcher's and
// SceneConfig's once-per-process state is cleared first, as a new run has it.
static class FirstScene
{
    public static void StartLauncher()
    {
        typeof(GameLauncher).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(SceneConfig).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Program.RegisterPrefabs();
        new GameObject("GameLauncher").AddComponent<GameLauncher>();
    }
}
