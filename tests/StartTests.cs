/*
 * Boots the full game for two frames and checks that start-up left everything ready. The main
 * scene must be loaded, every manager set, the sound and analytics started, and the configs read,
 * with no exception raised.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void J1_BootLoadsTheMainSceneAndReadiesEveryPart()
    {
        // Console output is captured so the start-up log can be checked, and it is restored in the
        // finally block even if the boot throws.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Game.Boot();
            Game.Run(2);
        }
        finally { Console.SetOut(console); }

        Assert.Contains("BraveJelly:", output.ToString());
        Assert.Equal("Main_GameScene", Engine.Scene);
        StaticManager manager = StaticManager.Instance;
        // Reflection checks every instance field of StaticManager. Casting to UnityEngine.Object
        // applies Unity's null equality, so a destroyed object also fails, and the field name
        // becomes the failure message.
        foreach (FieldInfo f in typeof(StaticManager).GetFields().Where(f => !f.IsStatic))
            Assert.True((UnityEngine.Object)f.GetValue(manager) != null, f.Name);
        Assert.All(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), b => Assert.True(b.enabled, b.GetType().Name));
        Assert.NotNull(Game.Find<QuitGame>());
        Assert.True(manager.SoundManager_Instance.IsPlaying(SoundName.StandbyInterfaceBG));
        Assert.NotNull(manager.UIManager_Instance._UIMD_CloseAnAccount.UFOEnemyKillNum);
        Assert.NotNull(manager.UIManager_Instance._UIMD_Other.LollipopMultiple);
        Assert.True(manager.ReadTxTConfig_Instance.IsLoadOK);
        Assert.Equal(20, manager.ReadTxTConfig_Instance.areaNumberCreate.Count);
        Assert.Equal(5, manager.TypeManager_Instance.typefaceManager.Count);
        // The ten thresholds in config.txt are written highest first. They must match the heights
        // of the MinimumPassingScoreRam objects, which are sorted lowest first.
        Assert.Equal("1600/1450/1300/1150/1000/850/700/550/400/250", File.ReadAllText(Path.Combine(Game.Folder, "config.txt")).Trim());
        Assert.Equal(new[] { 250f, 400, 550, 700, 850, 1000, 1150, 1300, 1450, 1600 },
            UnityEngine.Object.FindObjectsOfType<MinimumPassingScoreRam>().Select(r => r.transform.position.y).OrderBy(y => y));
        Assert.Contains("onResume", File.ReadAllText(Umeng.Analytics.LogPath));
        Assert.Equal(0, Engine.Exceptions);
    }
}
