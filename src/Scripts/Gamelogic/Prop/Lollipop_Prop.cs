/*
 * Resets the lollipop's remaining time to its full duration, rolls a new score multiplier and
 * shows it on the UI.
 */
using UnityEngine;

public class Lollipop_Prop : F_Prop_Status {
    public override void SpecialFunction() {
        base.SpecialFunction();
        StaticManager.Instance.GameMainData_Instance.lollipop.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.lollipop.DefaultDurationTime;
        // Integer Random.Range excludes its upper bound, so the multiplier is 2 to 9.
        StaticManager.Instance.GameMainData_Instance.LollipopMultiple = Random.Range(2,10);
        StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.Score, StaticManager.Instance.UIManager_Instance._UIMD_Other.LollipopMultiple, StaticManager.Instance.GameMainData_Instance.LollipopMultiple,0);
    }
}
