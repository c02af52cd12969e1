/*
 * Candy prop with a random score multiplier: enabling picks the multiplier and shows the matching
 * child, and disabling hides every child. Picking it up stores the multiplier and a full duration
 * in game data and shows the score UI.
 */
using UnityEngine;

public class Sweet_Prop : F_Prop_Status
{
    /// <summary>
    /// 糖果倍数
    /// </summary>
    public int multiple = 2;

    private void OnEnable()
    {
        // Integer Range excludes 10, so multiple runs from 2 to 9 and the child index from 0 to 7;
        // for example, 5 shows child 3.
        multiple = Random.Range(2, 10);
        transform.GetChild(multiple - 2).gameObject.SetActive(true);
    }

    public void OnDisable()
    {
        base.OnDisable();
        // Hides all children so the next enable shows only the newly chosen one.
        for (int i = 0; i < transform.childCount; i++)
        {
                transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public override void SpecialFunction()
    {
        base.SpecialFunction();
        //设置糖果可被使用
        StaticManager.Instance.GameMainData_Instance.SetPropUsePower(PropType.Sweet);
        //设置糖果倍数
        StaticManager.Instance.GameMainData_Instance.SweetMultiple = multiple;
        //设置糖果持续时间
        StaticManager.Instance.GameMainData_Instance.sweet.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.sweet.DefaultDurationTime;
        //显示糖果获得分数
        StaticManager.Instance.UIManager_Instance._UIMD_Other.SetSweetUIShow(multiple);
    }
}
