using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Runs the example's player for a test, in a data folder of its own, as a person would play it.</summary>
static class Game
{
    public static string Folder;
    public static StaticManager M => StaticManager.Instance;
    public static GameMainData Data => M.GameMainData_Instance;
    public static Transform Player => M.PlayerSystem.transform;

    public static void Boot(RuntimePlatform platform = RuntimePlatform.Android, int seed = 1)
    {
        // Each boot gets a new folder, so one test's saved config.txt never reaches another.
        Folder = Path.Combine(Path.GetTempPath(), "bravejelly-tests", Guid.NewGuid().ToString("N"));
        Host.Boot(platform, seed, Folder);
    }

    /// <summary>Runs for seconds; the script's times count from now.</summary>
    public static void Run(float seconds, params string[] script)
    {
        float now = Time.realtimeSinceStartup;
        Host.Script(script.Select(line =>
        {
            int space = line.IndexOf(' ');
            // Both sides use the invariant culture, so scripts still parse under de-DE. At now =
            // 10, "0.5 key Space" becomes "10.5 key Space".
            return (now + float.Parse(line.Substring(0, space), CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture) + line.Substring(space);
        }));
        Host.Run(seconds);
    }

    public static void RunUntil(Func<bool> done, float most)
    {
        // This stops at done or after most seconds, whichever comes first, and asserts nothing, so
        // callers check the outcome.
        for (float end = Time.realtimeSinceStartup + most; !done() && Time.realtimeSinceStartup < end;) Host.Run(1f / 60);
    }

    /// <summary>The editor's way into play: Space on the standby screen, X held to skip the guide.</summary>
    public static void PlayInEditor(int seed = 1)
    {
        Boot(RuntimePlatform.WindowsEditor, seed);
        Run(1, "0.5 key Space");
        // X goes down 4 seconds from now and is held for 2.5 seconds.
        Run(6, "4 key X 2.5");
        RunUntil(() => Data.IsStartGame, 40);
    }

    /// <summary>Steers as a player would: after each landing, towards the nearest pedal above it.</summary>
    public static void Climb(float seconds, Func<bool> done = null)
    {
        AIAutoGame landing = M.UIManager_Instance._AIAutoGame;
        for (float end = Time.realtimeSinceStartup + seconds; Time.realtimeSinceStartup < end && !(done?.Invoke() ?? false);)
        {
            if (landing.IsGetPos)
            {
                // IsGetPos is cleared so each landing steers only once.
                landing.IsGetPos = false;
                // Only active pedals at least 0.5 above the landing count. The lowest wins, and
                // ties go to the one nearest in x.
                GameObject next = M.PedalCreateAndRecycle_Instance.PedalObj
                    .Where(p => p.activeSelf && p.transform.position.y > landing.CurrentPlayerHeight + 0.5f)
                    .OrderBy(p => p.transform.position.y).ThenBy(p => Math.Abs(p.transform.position.x - Player.position.x)).FirstOrDefault();
                // With no pedal above, the steering target stays where it was.
                if (next != null) M.Player_Controller_Instance.PlayerPosX = next.transform.position.x;
            }
            Host.Run(1f / 60);
        }
    }

    /// <summary>The jelly, on its last life, meets an enemy; returns the height it dies at.</summary>
    public static float LoseTheLastLife()
    {
        // Any running injury is waited out first, so the enemy meets the jelly in its normal
        // state.
        RunUntil(() => !M.Player_Status_Instance.IsBeInJured, 20);
        M.Player_Status_Instance.status.CurrentHealth = 1;
        // The shield is emptied because a shielded jelly takes no injury.
        Data.protectionCover.CurrentRemainingTime = 0;
        Spawn.Enemy(Player.position);
        // After at most one second the assert below fails the test if the hit did not take the
        // last life.
        RunUntil(() => M.Player_Status_Instance.status.CurrentHealth == 0, 1);
        Xunit.Assert.Equal(0, M.Player_Status_Instance.status.CurrentHealth);
        return Player.position.y;
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static T[] FindAll<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
    public static bool Playing(SoundName sound) => M.SoundManager_Instance.IsPlaying(sound);
}

static class Spawn
{
    static GameObject Prefab(ResourceName name) => Game.M.ResourcesManager_Instance.GetResource(name);

    /// <summary>A prop, star or effect from the pool, where the game would put one.</summary>
    public static GameObject At(ResourceName name, Vector3 position) =>
        Game.M.GameObjectPool_Instance.Create(name.ToString(), Prefab(name), position, Quaternion.identity);

    /// <summary>An enemy, as the map's rows make them.</summary>
    public static GameObject Enemy(Vector3 position)
    {
        Game.M.EnemyCreateAndRecycle_Instance.RandomCreate(position);
        // The enemy just made is taken to be the last one in EnemyObj.
        return Game.M.EnemyCreateAndRecycle_Instance.EnemyObj.Last();
    }
}

static class Person
{
    public const string Arrive = "0 user 1 0 2500";
    public static readonly string[] RightHand45 = { "0 joint 1 RightElbow 380 180 2500", "0 joint 1 RightHand 580 -20 2500" };
    public static readonly string[] RightHandUp = { "0 joint 1 RightElbow 250 500 2500", "0 joint 1 RightHand 300 700 2500" };
    public static readonly string[] ArmsDown = { "0 joint 1 RightElbow 200 100 2500", "0 joint 1 RightHand 200 -150 2500" };

    /// <summary>The camera's way into play: a person steps in and skips the guide with the right hand at 45 degrees.</summary>
    public static void Play()
    {
        Game.Boot();
        Game.Run(1, Arrive);
        Game.RunUntil(() => Game.M.UIManager_Instance._UIMD_NewbieGuide.IsOpenUserExit || CheckSingleSkeletonMaster.Instance.IsCheckUserExit, 12);
        Game.Run(3, RightHand45);
        // The arms go down at once after the 3-second hold.
        Game.Run(0, ArmsDown);
        Game.RunUntil(() => Game.Data.IsStartGame, 40);
    }
}
