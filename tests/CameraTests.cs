/*
 * Drives the whole game headlessly through the Game harness and checks what the player would see
 * and hear. Each test starts either with Game.Boot, walking the flow from the scan onward, or with
 * Person.Play. It then feeds scripted sensor lines or Person gestures for a span of run time.
 * Afterwards it asserts on UI objects found by hierarchy path, on the stage and scene statics, on
 * sounds, on the main camera and on the engine's quit and exception counters. Every time bound is
 * checked against Time.time, which the harness advances.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// This is re-read on every use, so each access sees the UIManager instance Game.M holds at
    /// that moment.
    /// </summary>
    static UIManager UI => Game.M.UIManager_Instance;

    [Fact]
    public void J2_APersonIsScannedGuidedLoadedAndPlays()
    {
        Game.Boot();
        Game.Run(2, "0.5 user 1 0 2500");
        Image scan = UI._UIMD_UserDistinguish.transform.Find("User/BeUser").GetComponent<Image>();
        // After 2 s of the scripted user the scan fill is expected to be part-way, between 0.5 and
        // 0.95, and not yet full.
        Assert.InRange(scan.fillAmount, 0.5f, 0.95f);
        Game.RunUntil(() => UI.CurrentInterfaceStage == InterfaceStage.NewbieGuide, 5);
        Assert.Equal(1, scan.fillAmount);
        // This records when the guide stage began, so the loading check below can measure the
        // guide's length.
        float guide = Time.time;
        Game.Run(11);
        Assert.True(UI._UIMD_NewbieGuide.gameObject.activeSelf);
        Assert.Equal(CurrentGameInterface.MainGameScene, StaticManager.CurrentGame);
        Assert.True(Game.Playing(SoundName.Wing));
        Assert.Equal(1, UI._UIMD_NewbieGuide.GetComponent<NewbieGuideAnimationEvent>().wingBar.value);
        Game.RunUntil(() => UI.CurrentInterfaceStage == InterfaceStage.Loading, 20);
        // The guide is expected to last 22.5 + 1.5 = 24 s, give or take 0.2 s, from reaching the
        // guide stage to reaching loading.
        Assert.Equal(22.5f + 1.5f, Time.time - guide, 0.2f);
        Game.RunUntil(() => UI.CurrentInterfaceStage == InterfaceStage.GameScene, 20);
        Assert.True(Game.Playing(SoundName.GamePrelude));
        // Checking the camera both below 30 here and at 6 after the start means it is expected to
        // be somewhere lower once the game starts.
        Assert.True(Camera.main.transform.position.y < 30);
        Game.RunUntil(() => Game.Data.IsStartGame, 15);
        Assert.True(Game.Data.IsStartGame);
        Assert.True(Game.Playing(SoundName.background_1));
        // Assert.Equal on Vector3 elsewhere uses the stub's tolerant ==, but here a single float
        // is compared with an explicit 0.01 tolerance.
        Assert.Equal(6, Camera.main.transform.position.y, 0.01f);
        // No exception is expected to have been counted by the engine over the whole flow.
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void J3_LeavingDuringTheScanCancelsItAndRestartsTheIdleTimer()
    {
        Game.Boot();
        // The 25 s wait lets the idle scene run a while before anyone arrives.
        Game.Run(25);
        Game.Run(1.5f, Person.Arrive);
        UIMD_UserDistinguish scan = UI._UIMD_UserDistinguish;
        Assert.True(scan.IsGoOnGame);
        Game.Run(1.2f, "0 leave 1");
        Assert.False(scan.IsGoOnGame);
        Assert.False(OrbbecController.Instance.IdleMainUserLost);
        // Cancelling the scan is expected to reset the fill to 0, not leave it where it stopped.
        Assert.Equal(0, scan.transform.Find("User/BeUser").GetComponent<Image>().fillAmount);
        // After 10 s with nobody present, the game must still be in the idle scene rather than
        // have moved on.
        Game.Run(10);
        Assert.Equal("Main_GameScene", Engine.Scene);
        Assert.Equal(CurrentGameInterface.MainIdleScene, StaticManager.CurrentGame);
        // A different user id, 2, must be able to start a fresh scan.
        Game.Run(0.5f, "0 user 2 0 2500");
        Assert.True(scan.IsGoOnGame);
    }

    [Fact]
    public void J4_TheRightHandAt45DegreesSkipsTheGuide()
    {
        Game.Boot();
        Game.Run(1, Person.Arrive);
        Game.RunUntil(() => CheckSingleSkeletonMaster.Instance.IsCheckUserExit, 12);
        float start = Time.time;
        Game.Run(1, Person.RightHand45);
        Image fill = UI._UIMD_NewbieGuide.transform.Find("JumpOut/JumpOut/depth").GetComponent<Image>();
        // One second into the right-hand gesture the skip fill is expected near half, 0.4 to 0.6.
        Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
        Game.RunUntil(() => UI._UIMD_NewbieGuide.IsHelpingJumpLoading, 2);
        // Together with the half fill at one second, the skip is expected to complete about 2 s
        // after the gesture began.
        Assert.Equal(2, Time.time - start, 0.1f);
        Game.RunUntil(() => UI.CurrentInterfaceStage == InterfaceStage.Loading, 3);
        Assert.Equal(InterfaceStage.Loading, UI.CurrentInterfaceStage);
    }

    [Fact]
    public void J5_TheTorsoMovesTheJellyWithinTheBorders()
    {
        Person.Play();
        Player_Controller jelly = Game.M.Player_Controller_Instance;
        Game.Run(1, "0 joint 1 Torso 100 100 2500");
        // A torso x of 100 is expected to give a PlayerPosX of -2.85, within 0.05.
        Assert.Equal(-2.85f, jelly.PlayerPosX, 0.05f);
        Assert.True(jelly.transform.position.x < -2);
        Game.Run(1.5f, "0 joint 1 Torso 300 100 2500");
        // At a torso x of 300 the jelly is expected exactly at -5, the border the test name refers
        // to.
        Assert.Equal(-5, jelly.transform.position.x, 0.01f);
        // Clearing IsMove is expected to zero PlayerPosX within 0.1 s, even while the torso stays
        // off-centre.
        jelly.IsMove = false;
        Game.Run(0.1f);
        Assert.Equal(0, jelly.PlayerPosX);
    }

    [Fact]
    public void J7_LiftingAHandShoots()
    {
        Person.Play();
        Game.Run(0.5f, Person.RightHandUp);
        Assert.Contains(Game.FindAll<Player_Bullet_Move>(), b => b.gameObject.activeSelf);
        // After 2 s with the arms down, every bullet is expected to be inactive again.
        Game.Run(2, Person.ArmsDown);
        Assert.DoesNotContain(Game.FindAll<Player_Bullet_Move>(), b => b.gameObject.activeSelf);
        // The left arm, with the hand above the elbow, must also fire, not only the right hand.
        Game.Run(0.5f, "0 joint 1 LeftElbow -250 500 2500", "0 joint 1 LeftHand -300 700 2500");
        Assert.Contains(Game.FindAll<Player_Bullet_Move>(), b => b.gameObject.activeSelf);
    }

    [Fact]
    public void J9_WavingBothArmsFillsTheWingBarAndFlies()
    {
        Person.Play();
        // A wing prop spawned on the player is expected to open the wing bar's countdown within
        // 0.7 s.
        Spawn.At(ResourceName.Wing_Prop, Game.Player.position);
        Game.Run(0.7f);
        UIMD_WingProgressBar bar = UI._UIMD_WingProgressBar;
        Assert.True(bar.IsOpenWingBarCountDown);
        // This builds 80 lines, two per step i from 0 to 39 with first field i * 0.1, so the first
        // fields run from 0.0 to 3.9. Both hands share a y that alternates: 600 on even steps, 300
        // on odd ones.
        string[] wave = Enumerable.Range(0, 40).SelectMany(i =>
        {
            int y = i % 2 == 0 ? 600 : 300;
            return new[] { $"{i * 0.1f:0.0} joint 1 LeftHand -300 {y} 2500", $"{i * 0.1f:0.0} joint 1 RightHand 300 {y} 2500" };
        }).ToArray();
        Game.Run(0, wave);
        Game.RunUntil(() => Game.Data.wing.CurrentRemainingTime > 0, 4);
        Assert.True(Game.Data.wing.CurrentRemainingTime > 0);
        Assert.Equal(1, bar.WingUserNumber);
        Assert.Equal(PlayerUserPropStatus.UseWing, Game.Data.usePropStatus);
    }

    [Fact]
    public void J14_TooNearOrTooFarShowsAWarning()
    {
        Person.Play();
        Transform warnings = UI._UIMD_OrbbecScreenDistance.transform;
        Game.Run(0.2f, "0 joint 1 Torso 0 100 1200");
        Assert.True(warnings.Find("ScreenDistance_Near").gameObject.activeSelf);
        Game.Run(0.2f, "0 joint 1 Torso 0 100 3500");
        Assert.True(warnings.Find("ScreenDistance_Far").gameObject.activeSelf);
        Game.Run(0.2f, "0 joint 1 Torso 0 100 2500");
        Assert.False(warnings.Find("ScreenDistance_Near").gameObject.activeSelf);
        Assert.False(warnings.Find("ScreenDistance_Far").gameObject.activeSelf);
    }

    [Fact]
    public void J15_ThePlayerLostStopsTimeUntilAPlayerReturns()
    {
        Person.Play();
        GameObject lost = UI._UIMD_OrbbecUserLost.gameObject;
        Game.Run(0.5f, "0 leave 1");
        Assert.True(lost.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float y = Game.Player.position.y;
        Game.Run(3);
        // With timeScale at 0 the player's height must not change over 3 s of running.
        Assert.Equal(y, Game.Player.position.y);
        Game.Run(1.2f, "0 user 2 0 2500");
        Assert.False(lost.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Either background track playing is accepted after the player returns.
        Assert.True(Game.Playing(SoundName.background_1) || Game.Playing(SoundName.background_Loop1));

        Game.Run(0.5f, "0 leave 2");
        Assert.True(lost.activeSelf);
        // The second loss is waited out for up to 65 s, and the game is expected to fall back to
        // the idle scene at normal time scale.
        Game.RunUntil(() => StaticManager.CurrentGame == CurrentGameInterface.MainIdleScene, 65);
        Game.Run(1);
        Assert.Equal(CurrentGameInterface.MainIdleScene, StaticManager.CurrentGame);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(InterfaceStage.UserDistinguish, UI.CurrentInterfaceStage);
    }

    [Fact]
    public void J16_TheQuitGestureClosesTheCamera()
    {
        Person.Play();
        Game.Run(3, Person.RightHand45);
        // Holding the quit gesture for 3 s is expected to leave the quit panel's anchored x at
        // -200.
        Assert.Equal(-200, Game.Find<QuitGame>().my_RectTransform.anchoredPosition.x, 0.01f);
        Game.Run(3);
        Assert.True(Engine.HasQuit);
        // Quitting must also clear the OrbbecManager singleton.
        Assert.Null(Orbbec.OrbbecManager.Instance);
    }

    [Fact]
    public void EscapeQuitsAfterASecond()
    {
        Game.Boot();
        // With the key line's first field at 1, no quit is expected after 2 s of running, but one
        // is expected by 2.2 s.
        Game.Run(2, "1 key Escape");
        Assert.False(Engine.HasQuit);
        Game.Run(0.2f);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void J18_TheHandCursorFollowsTheRightHandAndTheDepthImageShows()
    {
        Game.Boot();
        Game.Run(2, Person.Arrive);
        RawImage scanDepth = UI.transform.Find("Canvas/CharacterDistinguish/CharacterDistinguishDepthMap").GetComponent<RawImage>();
        Assert.NotNull(scanDepth.texture);
        Assert.True(scanDepth.color.a > 0.5f);
        Game.RunUntil(() => Game.Data.IsStartGame, 60);
        Game.Run(0.2f, "0 joint 1 RightHand 300 300 2500");
        // These are the viewport fractions expected for a right hand at 300, 300 and 2500: x =
        // (320 + 68.436) / 640 ≈ 0.6069 and y = (240 - 68.436) / 480 ≈ 0.3574.
        float x = (320 + 570.3f * 300 / 2500) / 640, y = (240 - 570.3f * 300 / 2500) / 480;
        // Traced through, this gives hand.x = 2 * (1 - 1.2139) * 1344 ≈ -574.9 and hand.y = (1 -
        // 0.7149) * 756 ≈ 215.6.
        Vector3 hand = new Vector3(2 * (x * -2 + 1) * 0.7f * 1920, (y * -2 + 1) * 0.7f * 1080, 0);
        // The vectors compare through the stub's Equals, so they match when they are less than
        // 1e-5 apart.
        Assert.Equal(hand, Game.Find<HandController>().transform.localPosition);
        Assert.NotNull(UI.transform.Find("Canvas/RightModule/DepthMap/_DepthMap").GetComponent<RawImage>().texture);
    }
}
