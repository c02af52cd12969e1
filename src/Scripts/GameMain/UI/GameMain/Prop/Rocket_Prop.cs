/*
 * Rocket pickup effect: after the shared prop handling, it grants rocket use power, switches on
 * the player's rocket clothing look, then marks the rocket prop as used.
 */
using UnityEngine;


/// <summary>
/// 火箭道具
/// </summary>
public class Rocket_Prop : F_Prop_Status
{
    /// <summary>
    /// 道具特效
    /// </summary>
    public override void SpecialFunction()
    {
        base.SpecialFunction();

        //设置火箭可被使用
        StaticManager.Instance.GameMainData_Instance.SetPropUsePower(PropType.Rocket);
        //质感变化
        StaticManager.Instance.Player_PropCloth_Instance.Rocket_Cloth_Show(true);
        //使用道具
        StaticManager.Instance.GameMainData_Instance.UseProp(PropType.Rocket);
    }
}
