/*
 * Drives one editor session through scripted key presses, from the standby screen through the
 * guide into play, and checks after each key that its flag, bar, panel, time scale or quit state
 * changed; each step relies on the state the one before left.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests
{
    [Fact]
    public void J20_TheEditorKeysDoWhatTheScriptsSay()
    {
        Game.Boot(RuntimePlatform.WindowsEditor);
        Game.Run(1, "0.5 key Mouse0");
        UIManager ui = Game.M.UIManager_Instance;
        Assert.True(ui._UIMD_UserDistinguish.IsGoOnGame);
        // Mouse0 set the flag and J must clear it, and then Space must set it again.
        Game.Run(1.2f, "0 key J");
        Assert.False(ui._UIMD_UserDistinguish.IsGoOnGame);
        Game.Run(1, "0 key Space");
        Assert.True(ui._UIMD_UserDistinguish.IsGoOnGame);
        Game.RunUntil(() => ui.CurrentInterfaceStage == InterfaceStage.NewbieGuide, 5);
        // The trailing 2.1 holds X that long, after which the guide must report it is skipping
        // loading.
        Game.Run(2.2f, "0 key X 2.1");
        Assert.True(ui._UIMD_NewbieGuide.IsHelpingJumpLoading);
        Game.RunUntil(() => Game.Data.IsStartGame, 40);

        Player_Controller jelly = Game.M.Player_Controller_Instance;
        float x = jelly.PlayerPosX;
        Game.Run(0.1f, "0 key LeftArrow 0.05");
        // Each arrow tap moves exactly 3 units, so left then right returns to the start.
        Assert.Equal(x - 3, jelly.PlayerPosX);
        Game.Run(0.1f, "0 key RightArrow 0.05");
        Assert.Equal(x, jelly.PlayerPosX);

        Spawn.At(ResourceName.Wing_Prop, Game.Player.position);
        Game.Run(0.7f);
        Image full = ui._UIMD_WingProgressBar.transform.Find("WingBar/WingBarBottom/WingBarFull").GetComponent<Image>();
        Game.Run(0.4f, "0 key F");
        Assert.Equal(0.2f, full.fillAmount, 0.01f);
        Game.Run(0.2f, "0 key B");
        Assert.True(Game.Data.wing.CurrentRemainingTime > 0);
        Assert.True(Game.Player.Find("Wing").gameObject.activeSelf);

        Game.Run(0.2f, "0 key A");
        Assert.True(ui._UIMD_OrbbecUserLost.gameObject.activeSelf);
        // Key A must show the user-lost panel and freeze time; S hides it and restores scale 1.
        Assert.Equal(0, Time.timeScale);
        Game.Run(1.2f, "0 key S");
        Assert.False(ui._UIMD_OrbbecUserLost.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Game.Run(6, "0 key Q 6");
        Assert.True(Engine.HasQuit);
    }
}
