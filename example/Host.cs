// The host's part: starts the player (the Unity stand-in) on a platform, feeds the camera and the keys from an
// input script, runs frames of 1/60 s and reports a status line once a game second. No game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Orbbec;
using UnityEngine;

public static class Host
{
    static readonly List<(float at, Action act)> script = new List<(float, Action)>();

    /// <summary>Starts the player afresh: platform, paths, seed, the camera on Android, scene 0.</summary>
    public static void Boot(RuntimePlatform platform, int seed, string dataFolder)
    {
        Engine.Reset();
        script.Clear();
        Application.platform = platform;
        Application.dataPath = AppContext.BaseDirectory;
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets");
        Application.persistentDataPath = dataFolder;
        UnityEngine.Random.InitState(seed);
        // the game's statics as a new process has them
        StaticManager.CurrentGame = CurrentGameInterface.MainIdleScene;
        StaticManager.CurrentCGLoopNum = 0;
        CheckSingleSkeletonMaster.Instance.IsCheckUserExit = CheckSingleSkeletonMaster.Instance.IsCheckUserQuit = false;
        OrbbecManager.Instance?.DoDestroy();
        if (platform == RuntimePlatform.Android) OrbbecManager.Open();
        Scenes.Register();
        Engine.Boot();
    }

    /// <summary>Queues input lines: "t key KeyCode [hold]", "t user id x z", "t joint id SkeletonType x y z",
    /// "t leave id", "t pause" (the application goes to the background and comes back); t in game seconds.</summary>
    public static void Script(IEnumerable<string> lines)
    {
        foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
            float t = F(0);
            switch (w[1])
            {
                case "key":
                    var key = Enum.Parse<KeyCode>(w[2]);
                    script.Add((t, () => Engine.Hold(key, true)));
                    script.Add((t + (w.Length > 3 ? F(3) : 0.1f), () => Engine.Hold(key, false)));
                    break;
                case "user": script.Add((t, () => OrbbecManager.Instance?.AddUser(int.Parse(w[2]), F(3), F(4)))); break;
                case "joint":
                    script.Add((t, () => OrbbecManager.Instance?.SetJoint(int.Parse(w[2]), Enum.Parse<SkeletonType>(w[3]), new Vector3(F(4), F(5), F(6)))));
                    break;
                case "leave": script.Add((t, () => OrbbecManager.Instance?.RemoveUser(int.Parse(w[2])))); break;
                case "pause":
                    script.Add((t, () => { Engine.Broadcast("OnApplicationPause", true); Engine.Broadcast("OnApplicationPause", false); }));
                    break;
                default: throw new FormatException("unknown input: " + line);
            }
        }
    }

    /// <summary>Runs frames for the given game seconds, or until the game quits; reports a status line each second.</summary>
    public static void Run(float seconds, Action<string> report = null)
    {
        float end = Time.realtimeSinceStartup + seconds - 0.001f;
        while (Time.realtimeSinceStartup < end && !Engine.HasQuit)
        {
            foreach (var due in script.Where(s => s.at <= Time.realtimeSinceStartup + 0.001f).ToList())
            {
                script.Remove(due);
                due.act();
            }
            Engine.Frame();
            if (report != null && Time.frameCount % 60 == 0) report(Status());
        }
    }

    public static string Status()
    {
        var data = UnityEngine.Object.FindObjectOfType<GameMainData>();
        var ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        var player = UnityEngine.Object.FindObjectOfType<Player_Status>();
        string props = data?.propUserTime == null ? "" : string.Join(",", data.propUserTime.Where(p => p.CurrentRemainingTime > 0)
            .Select(p => p.name + ":" + p.CurrentRemainingTime.ToString("F1", CultureInfo.InvariantCulture)));
        string audio = string.Join(",", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.volume > 0).Select(a => a.clip.name));
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F1} scene={1} game={2} stage={3} y={4:F1} height={5} stage#={6} health={7} stars={8} kills={9}/{10}/{11} score={12} rank={13} props={14} audio={15}",
            Time.realtimeSinceStartup, Engine.Scene, StaticManager.CurrentGame, ui?.CurrentInterfaceStage.ToString() ?? "-",
            player?.transform.position.y ?? 0, data?.CurrentPlayerMoveHeight, data?.CurrentBestHeightStage, player?.status.CurrentHealth,
            data?.EatStarNumber, data?.KillFlyEnemyNum, data?.KillBirdEnemyNum, data?.KillUFOEnemyNum, data?.TotalScore, data?.Rank, props, audio);
    }
}
