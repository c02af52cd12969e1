/*
 * Runs base SpecialFunction, then zeroes the magnet's remaining time and restarts the
 * exclude-magnet timer at its default duration.
 */
using UnityEngine;

public class ExcludeMagnet_Prop : F_Prop_Status {
    public override void SpecialFunction()
    {
        base.SpecialFunction();
        StaticManager.Instance.GameMainData_Instance.magnet.CurrentRemainingTime = 0;
        StaticManager.Instance.GameMainData_Instance.ExcludeMagnet.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.ExcludeMagnet.DefaultDurationTime;
    }
}
