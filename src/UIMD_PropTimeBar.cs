/*
 * Each update, converts the remaining time of seven props into fill amounts that show how much of
 * each prop's duration has passed. The Prop_Image list must hold at least seven images, assigned
 * in the order rocket, wing, sweet, protection cover, magnet, lollipop and ExcludeMagnet, because
 * the update reads fixed indices 0 to 6.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class UIMD_PropTimeBar : UIBase 
{
   public List<Image> Prop_Image = new List<Image> ();

   public override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);


        // Runs on every update tick, whether or not a prop is active, so an image's fill always
        // reflects the prop's current data.
        UpdateFunction += () =>
        {
            SetPropAndOpenPropCountDown(Prop_Image[0], StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.rocket.DefaultDurationTime);
            SetPropAndOpenPropCountDown(Prop_Image[1], StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.wing.DefaultDurationTime);
            SetPropAndOpenPropCountDown(Prop_Image[2], StaticManager.Instance.GameMainData_Instance.sweet.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.sweet.DefaultDurationTime);
            SetPropAndOpenPropCountDown(Prop_Image[3], StaticManager.Instance.GameMainData_Instance.protectionCover.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.protectionCover.DefaultDurationTime);
            SetPropAndOpenPropCountDown(Prop_Image[4], StaticManager.Instance.GameMainData_Instance.magnet.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.magnet.DefaultDurationTime);
            SetPropAndOpenPropCountDown(Prop_Image[5], StaticManager.Instance.GameMainData_Instance.lollipop.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.lollipop.DefaultDurationTime);
            SetPropAndOpenPropCountDown(Prop_Image[6], StaticManager.Instance.GameMainData_Instance.ExcludeMagnet.CurrentRemainingTime, StaticManager.Instance.GameMainData_Instance.ExcludeMagnet.DefaultDurationTime);
        };
     



    }


    public void SetPropAndOpenPropCountDown(Image image, float currentTimeRemaining, float defaultDurationTime)
    {
        // Remaining 3 of a 10-second duration gives 1 − 0.3 = 0.7, and remaining 0 gives a full
        // image. Image.fillAmount clamps to 0–1, so a remaining time above the duration shows as
        // empty.
        image.fillAmount = 1 - (currentTimeRemaining / defaultDurationTime);
    }
}
