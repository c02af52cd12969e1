/*
 * After base SpecialFunction, zeroes the exclude-magnet timer and refills the magnet timer to its
 * default duration, so the two props cancel each other.
 */
using UnityEngine;

public class Magnet_Prop : F_Prop_Status {

    public override void SpecialFunction() {
        base.SpecialFunction();
        StaticManager.Instance.GameMainData_Instance.ExcludeMagnet.CurrentRemainingTime = 0;
        StaticManager.Instance.GameMainData_Instance.magnet.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.magnet.DefaultDurationTime;
    }
}
