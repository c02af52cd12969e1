/*
 * Wing pickup: if the wing function is not open yet, it arms the progress bar; otherwise it
 * refreshes the remaining time of a wing still in use.
 */
using UnityEngine;

public class Wing_Prop : F_Prop_Status
{
    public override void SpecialFunction()
    {
		base.SpecialFunction();

        if (StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.IsOpenWingFun == false)
        {
            // The bar gets 10 seconds, and the invoke flag is raised only when its countdown is
            // not already running.
            StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.TimeRemaining = 10f;
            if (!StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.IsOpenWingBarCountDown)
            {
                StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.IsInvokeWingBarFun = true;
            }
        }
        else
        {
            // A wing whose time is zero or less is left alone, not restarted.
            if (StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime > 0)
            {
                StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.wing.DefaultDurationTime;
            }
        }
    }
}
