/*
 * A shield prop that lifts itself half a unit 0.1 s after each enable. On SpecialFunction it marks
 * the shield as the power in use, refills its timer and shows the shield outfit on the player.
 */
using UnityEngine;

public class ProtectionCover_Prop : F_Prop_Status {
    private void OnEnable() {
        Invoke("SetPos", 0.1f);
    }
    void SetPos() {
        transform.position += Vector3.up * 0.5f;
    }
    public override void SpecialFunction() {
        base.SpecialFunction();
        StaticManager.Instance.GameMainData_Instance.SetPropUsePower(PropType.ProtectionCover);
        StaticManager.Instance.GameMainData_Instance.protectionCover.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.protectionCover.DefaultDurationTime;
        StaticManager.Instance.Player_PropCloth_Instance.ProtectionCover_Cloth_Show(true);
    }
}
