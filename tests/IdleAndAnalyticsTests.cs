/*
 * Covers a camera-driven game and an idle standby screen. The first plays to the end and compares
 * the analytics log line by line. The second leaves the screen empty until the CG plays and the
 * jelly climbs on its own, and then lets a person arrive.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class IdleAndAnalyticsTests
{
    [Fact]
    public void J19_TheGameReportsItsEndPausesAndQuitToUmeng()
    {
        Person.Play();
        Game.Run(0.1f, "0 pause");
        Game.Climb(5);
        Game.LoseTheLastLife();
        GameMainData data = Game.Data;
        Game.RunUntil(() => StaticManager.CurrentGame == CurrentGameInterface.TheEnd, 90);
        string[] expected =
        {
            "Event EatStarNumber " + data.EatStarNumber, "Event FightSucceedNumber 0", "Event Height " + data.CurrentBestHeightStage,
            "Event KillBirdEnemyNumber 0", "Event KillFlyEnemyNumber 0", "Event KillUFOEnemyNumber 0",
            "Event Score " + data.TotalScore, "Event SkipHelpFaq True"
        };
        Game.Run(2, "0 key Escape");
        string[] log = File.ReadAllLines(Umeng.Analytics.LogPath);
        // The early pause puts onResume, onPause, onResume first; the end-of-game events follow in
        // name order, and Escape adds onKillProcess last.
        Assert.Equal(new[] { "onResume  ", "onPause", "onResume  " }.Concat(expected).Append("onKillProcess"), log);
    }

    [Fact]
    public void J17_NobodyOnTheStandbyScreenPlaysTheCGAndTheJellyPlaysItself()
    {
        Game.Boot();
        // At 29.5 idle seconds the game scene is still shown and one second later the CG is, so
        // the idle timeout falls between the two.
        Game.Run(29.5f);
        Assert.Equal("Main_GameScene", Engine.Scene);
        Game.Run(1);
        Assert.Equal("CG", Engine.Scene);
        Assert.Equal(1, StaticManager.CurrentCGLoopNum);
        Assert.True(Game.Find<PlayCGBackGround>().CGAudio.isPlaying);
        Game.Run(12);
        Assert.Equal("Main_GameScene", Engine.Scene);
        Assert.Equal(CurrentGameInterface.CGIdleScene, StaticManager.CurrentGame);
        Assert.Equal(InterfaceStage.CGJellyAI, Game.M.UIManager_Instance.CurrentInterfaceStage);
        Assert.False(Game.Playing(SoundName.StandbyInterfaceBG));
        Game.Run(20);
        Assert.True(Game.Data.CurrentPlayerMoveHeight >= 20, "climbed " + Game.Data.CurrentPlayerMoveHeight);
        // The self-playing jelly must have steered to the exact x of some pedal.
        Assert.Contains(Game.M.PedalCreateAndRecycle_Instance.PedalObj, p => p.transform.position.x == Game.M.Player_Controller_Instance.PlayerPosX);

        // A person arriving during the self-play must remove the CG player and reach the guide
        // within 3 seconds.
        Game.Run(3.5f, Person.Arrive);
        Assert.Null(Game.Find<PlayCGBackGround>());
        Assert.Equal(CurrentGameInterface.CGIdleIngMainGameScene, StaticManager.CurrentGame);
        Game.RunUntil(() => Game.M.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.NewbieGuide, 3);
        Assert.Equal(InterfaceStage.NewbieGuide, Game.M.UIManager_Instance.CurrentInterfaceStage);
        Assert.Equal(0, Engine.Exceptions);
    }
}
