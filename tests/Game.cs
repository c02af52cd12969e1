using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the example's player for a test, in a data folder of its own.</summary>
static class Game
{
    public static string Folder;

    public static void Boot(RuntimePlatform platform = RuntimePlatform.Android, int seed = 1)
    {
        Folder = Path.Combine(Path.GetTempPath(), "bravejelly-tests", Guid.NewGuid().ToString("N"));
        Host.Boot(platform, seed, Folder);
    }

    public static void Run(float seconds, params string[] script)
    {
        Host.Script(script);
        Host.Run(seconds);
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
