/*
 * Holds the player's score counters and runs the timed props. Listeners registered in Start call
 * UseProp. UseProp checks and clears a permission flag for the prop type, then restarts a
 * UseRocket or UseWing coroutine, which sets that prop's remaining time from its default and
 * counts it down. Seven endless coroutines, also started in Start, poll the prop entries from
 * propUserTime every frame. They lift the player for rocket and wing, count down the other props,
 * and reset visuals and multipliers when time runs out. ClearProp zeroes every timer and flag, so
 * the pollers stop acting on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Orbbec;
public class GameMainData : MonoBehaviour
{
    /// <summary>
    /// 开始游戏
    /// </summary>
    public bool IsStartGame = false;
    /// <summary>
    /// 玩家当前上升高度
    /// </summary>	
    public int CurrentPlayerMoveHeight;
    /// <summary>
    /// 干掉的怪物数量
    /// </summary>
    public int EatStarNumber;

    /// <summary>
    /// 干掉的飞行怪物数量
    /// </summary>
    public int KillFlyEnemyNum=0;
    /// <summary>
    /// 干掉的小鸟怪物数量
    /// </summary>
    public int KillBirdEnemyNum=0;
    /// <summary>
    /// 干掉的UFO怪物数量
    /// </summary>
    public int KillUFOEnemyNum=0;    

    /// <summary>
    /// 玩家道具使用状态
    /// </summary>
    public PlayerUserPropStatus usePropStatus;
    /// <summary>
    /// 玩家道具使用时间
    /// </summary>
    [HideInInspector]
    public PropUseTime rocket, wing, protectionCover, sweet, magnet,lollipop,ExcludeMagnet;
    /// <summary>
    /// 玩家当前最到高度阶段
    /// </summary>
    public int CurrentBestHeightStage;
    /// <summary>
    /// 道具使用时间列表
    /// </summary>
    public List<PropUseTime> propUserTime;

    /// <summary>
    /// Permission flags written by SetPropUsePower and OffPropUsePower and read by GetPropUsePower;
    /// UseProp does nothing for a type whose flag is false.
    /// </summary>
    private bool IsBeSweet_Prop;
    private bool IsBeSpring_Prop;
    private bool IsBeWing_Prop;
    private bool IsBeRocket_Prop;
    private bool IsBeProtectionCover_Prop;
    /// <summary>
    /// 火箭飞行速度
    /// </summary>
    public float Rocket_FlySpeed;
    /// <summary>
    /// 翅膀飞行速度
    /// </summary>
    public float Wing_FlySpeed;
    /// <summary>
    /// 糖果倍数
    /// </summary>
    public int SweetMultiple;
    /// <summary>
    /// 棒棒糖倍数
    /// </summary>
    public int LollipopMultiple;

    public bool IsIngRocketUse;
    public bool IsIngWingUse;
    public int TotalScore;
    public int Rank;

    private void Start()
    {
        // The stage starts at 1 and only grows through SetCurrentBestHeightStage; SweetMultiple
        // starts at 1 so SetPlayerCurrentHeight adds one per step until the multiplier is raised.
        CurrentBestHeightStage = 1;
        SweetMultiple = 1;
        LollipopMultiple = 1;

        // The rocket listener only calls UseProp and ignores its payload, so it has an effect only
        // if SetPropUsePower(PropType.Rocket) ran earlier.
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.Rocket, o => { UseProp(PropType.Rocket); });
        // The wing listener grants its own permission first, because UseProp returns at once when
        // the flag is off, and it shows the wing look before the flight starts.
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.Wing, o =>
        {
            //设置翅膀道具可被使用
            StaticManager.Instance.GameMainData_Instance.SetPropUsePower(PropType.Wing);
            //质感变化
            StaticManager.Instance.Player_PropCloth_Instance.Wing_Cloth_Show(true);

            //使用道具
            UseProp(PropType.Wing);
        });
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.ProtectionCover, o => { UseProp(PropType.ProtectionCover); });

        // Cached entries; UseRocket and UseWing reach rocket and wing through StaticManager's
        // GameMainData_Instance, so that instance is the one whose fields matter.
        rocket = propUserTime.Find(p => p.name == PropName.Rocket);
        wing = propUserTime.Find(p => p.name == PropName.Wing);
        sweet = propUserTime.Find(p => p.name == PropName.Sweet);
        protectionCover = propUserTime.Find(p => p.name == PropName.ProtectionCover);
        magnet = propUserTime.Find(p => p.name == PropName.Magnet);
        lollipop = propUserTime.Find(p => p.name == PropName.Lollipop);
        ExcludeMagnet = propUserTime.Find(p => p.name == PropName.ExcludeMagnet);

        // The pollers run for the life of this component and none is stopped here; RocketFun and
        // WingFun look up their effect children of PlayerSystem during Start, so those children
        // must exist by then.
        StartCoroutine(RocketFun());
        StartCoroutine(WingFun());
        StartCoroutine(ReSweetTime());
        StartCoroutine(ReProtectionCoverTime());
        StartCoroutine(ReMagnetTime());
        StartCoroutine(ReLollipopTime());
        StartCoroutine(ReExcludeMagnetTime());

    }

    /// <summary>
    ///加当前最远高度阶段
    /// </summary>
    public void SetCurrentBestHeightStage()
    {
        CurrentBestHeightStage += 1;
    }

    /// <summary>
    /// 取得当前最远高度阶段
    /// </summary>
    public int GetCurrentBestHeightStage()
    {
        return CurrentBestHeightStage;
    }

    #region 使用道具
    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseProp(PropType pro)
    {
        // The permission is cleared below whether or not a flight starts, so a rocket picked up
        // during a wing flight is used up with no flight.
        if (GetPropUsePower(pro))
        {
            // Only Rocket and Wing start a coroutine, and each is refused while the other is
            // flying; any other type only loses its permission.
            if (((pro == PropType.Rocket) && (usePropStatus != PlayerUserPropStatus.UseWing)) ||
                ((pro == PropType.Wing) && (usePropStatus != PlayerUserPropStatus.UseRocket)))
            {
                // The coroutine is started by name, e.g. PropType.Rocket gives "UseRocket";
                // stopping it first makes a second pickup restart the timer from
                // DefaultDurationTime instead of running two countdowns.
                StopCoroutine("Use" + pro);
                StartCoroutine("Use" + pro);
                // Turns on the child named after the prop, e.g. "RocketEffect", which RocketFun or
                // WingFun hides when the time runs out.
                StaticManager.Instance.PlayerSystem.transform.FindChild(pro + "Effect").gameObject.SetActive(true);
            }
            OffPropUsePower(pro);
        }
    }
    /// <summary>
    /// 清除道具
    /// </summary>
    public void ClearProp()
    {
        // Enum.GetValues walks every PropType value; OffPropUsePower ignores values outside its
        // five cases.
        foreach (PropType pro in System.Enum.GetValues(typeof(PropType)))
        {
            OffPropUsePower(pro);
        }

        foreach (var prop in propUserTime)
        {
            // Zero time sends the pollers to their expiry paths on the next frame and ends the
            // UseRocket and UseWing loops, which then restore jumping.
            prop.CurrentRemainingTime = 0;
        }
    }

    /// <summary>
    /// 翅膀道具
    /// </summary>
    /// <returns></returns>
    IEnumerator WingFun()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.Wing);
        GameObject wingEfc = StaticManager.Instance.PlayerSystem.transform.FindChild("WingEffect").gameObject;
        bool IsOpen = false;
        while (true)
        {
            // Lifts the player by Wing_FlySpeed units per second, e.g. speed 5 at 0.02 s per frame
            // gives 0.1 units a frame; UseWing, not this loop, decrements the timer.
            if (prop.CurrentRemainingTime > 0)
            {
                IsOpen = true;
                StaticManager.Instance.Player_Controller_Instance.transform.position += Vector3.up * Time.deltaTime * Wing_FlySpeed;
                StaticManager.Instance.PlayerSystem.anim.PlayAnim("WingFly");
            }
            else if (IsOpen)
            {
                // IsOpen makes this cleanup run once per flight instead of on every idle frame.
                IsOpen = false;
                StaticManager.Instance.Player_PropCloth_Instance.Wing_Cloth_Show(false);
                StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.IsOpenWingFun = false;
                if (wingEfc!=null)
                {
                    wingEfc.SetActive(false);
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// 火箭道具
    /// </summary>
    /// <returns></returns>
    IEnumerator RocketFun()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.Rocket);
        GameObject rocketEfc = StaticManager.Instance.PlayerSystem.transform.FindChild("RocketEffect").gameObject;
        bool IsOpen = false;
        while (true)
        {
            // Same pattern as WingFun, using Rocket_FlySpeed; UseRocket counts the time down.
            if (prop.CurrentRemainingTime > 0)
            {
                IsOpen = true;
                StaticManager.Instance.Player_Controller_Instance.transform.position += Vector3.up * Time.deltaTime * Rocket_FlySpeed;
                StaticManager.Instance.PlayerSystem.anim.PlayAnim("RocketFly");
            }
            else if (IsOpen)
            {
                IsOpen = false;
                StaticManager.Instance.Player_PropCloth_Instance.Rocket_Cloth_Show(false);
                if (rocketEfc != null)
                {
                    rocketEfc.SetActive(false);
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// 糖果持续时间倒计时循环
    /// </summary>
    /// <returns></returns>
    IEnumerator ReSweetTime()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.Sweet);
        while (true)
        {
            if (prop.CurrentRemainingTime > 0)
            {
                // Time.deltaTime follows Time.timeScale, so this countdown stops while timeScale
                // is 0.
                prop.CurrentRemainingTime -= Time.deltaTime;
            }
            else
            {
                // The multiplier is forced back to 1 on every frame the sweet is inactive, so a
                // raise lasts only while time remains.
                SweetMultiple = 1;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 保护罩持续时间倒计时循环
    /// </summary>
    /// <returns></returns>
    IEnumerator ReProtectionCoverTime()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.ProtectionCover);
        bool IsOpen = false;
        while (true)
        {
            if (prop.CurrentRemainingTime > 0)
            {
                prop.CurrentRemainingTime -= Time.deltaTime;
                IsOpen = true;
            }
            else if (IsOpen)
            {
                // The cover look is hidden once, on the first frame the time is no longer
                // positive.
                IsOpen = false;
                StaticManager.Instance.Player_PropCloth_Instance.ProtectionCover_Cloth_Show(false);
            }
            yield return null;
        }
    }
    /// <summary>
    /// 磁铁持续时间倒计时循环
    /// </summary>
    /// <returns></returns>
    IEnumerator ReMagnetTime()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.Magnet);
        while (true)
        {
            if (prop.CurrentRemainingTime > 0)
            {
                // Only counts down; nothing in this class acts when the magnet time expires.
                prop.CurrentRemainingTime -= Time.deltaTime;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 排斥磁铁持续时间倒计时循环
    /// </summary>
    /// <returns></returns>
    IEnumerator ReExcludeMagnetTime()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.ExcludeMagnet);
        while (true)
        {
            if (prop.CurrentRemainingTime > 0)
            {
                prop.CurrentRemainingTime -= Time.deltaTime;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 棒棒糖持续时间倒计时循环
    /// </summary>
    /// <returns></returns>
    IEnumerator ReLollipopTime()
    {
        PropUseTime prop = propUserTime.Find(p => p.name == PropName.Lollipop);
        while (true)
        {
            if (prop.CurrentRemainingTime > 0)
            {
                prop.CurrentRemainingTime -= Time.deltaTime;
            }
            else
            {
                // Like the sweet loop, the lollipop multiplier is held at 1 whenever its time is
                // used up.
                LollipopMultiple = 1;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 使用火箭道具,实际上该道具只是提供实质所需时间给该协程，处理则在Start协程
    /// </summary>
    /// <returns></returns>
    IEnumerator UseRocket()
    {
        // Marks the rocket as flying, so UseProp refuses a wing until the status returns to None.
        usePropStatus = PlayerUserPropStatus.UseRocket;

        //关闭跳起方法，不受速度影响
        StaticManager.Instance.PlayerSystem.IsInvokeJumpFun = false;
        // Every start resets the time to the full duration.
        StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.rocket.DefaultDurationTime;
        while (StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime > 0)
        {
            // Yielding before the decrement ends the loop on the first frame the time is at or
            // below zero, e.g. 2 s at 0.5 s frames ends after four yields.
            yield return null;
        StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime -= Time.deltaTime;
        }
        //打开跳起方法
        StaticManager.Instance.PlayerSystem.IsInvokeJumpFun = true;
        StaticManager.Instance.Player_Controller_Instance.IsUpOrDownMove = false;
        // Falling restarts at a third of the default speed, e.g. 9 becomes 3.
        StaticManager.Instance.PlayerSystem.CurrentMoveDownSpeed = StaticManager.Instance.PlayerSystem.DefaultMoveDownAndUpSpeed / 3;
        usePropStatus = PlayerUserPropStatus.None;
    }
    /// <summary>
    /// 使用翅膀道具,实际上该道具只是提供实质所需时间给该协程，处理则在Start协程
    /// </summary>
    /// <returns></returns>
    IEnumerator UseWing()
    {
        // Marks the wing as flying, so UseProp refuses a rocket until the status returns to None.
        usePropStatus = PlayerUserPropStatus.UseWing;

        //关闭跳起方法，不受速度影响
        StaticManager.Instance.PlayerSystem.IsInvokeJumpFun = false;
        StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime = StaticManager.Instance.GameMainData_Instance.wing.DefaultDurationTime;
        // Shows the wing progress bar; WingFun hides it when the time runs out.
        StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.IsOpenWingFun = true;
        while (StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime > 0)
        {
            yield return null;
        StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime -= Time.deltaTime;
        }
        //打开跳起方法
        StaticManager.Instance.PlayerSystem.IsInvokeJumpFun = true;
        StaticManager.Instance.Player_Controller_Instance.IsUpOrDownMove = false;
        usePropStatus = PlayerUserPropStatus.None;
    }

    /// <summary>
    /// 取消火箭道具使用
    /// </summary>
    void CancleRocketUse()
    {
        StopCoroutine(UseRocket());
        // Zero time makes RocketFun stop lifting and run its cleanup on the next frame.
        propUserTime.Find(p => p.name == PropName.Rocket).CurrentRemainingTime = 0;
        usePropStatus = PlayerUserPropStatus.None;
    }

    /// <summary>
    /// 取消翅膀道具使用
    /// </summary>
    void CancleWingUse()
    {
        StopCoroutine(UseWing());
        // Zero time makes WingFun stop lifting and hide the wing look, bar and effect on the next
        // frame.
        propUserTime.Find(p => p.name == PropName.Wing).CurrentRemainingTime = 0;
        usePropStatus = PlayerUserPropStatus.None;
    }

    #endregion

    #region 设置能否使用道具

    /// <summary>
    /// 设置能否使用道具
    /// </summary>
    /// <param name="PropName"道具名字></param>

    public void SetPropUsePower(PropType PropName)
    {
        // Types outside these five cases fall through and change nothing.
        switch (PropName)
        {
            case PropType.Sweet: IsBeSweet_Prop = true; break;
            case PropType.Wing: IsBeWing_Prop = true; break;
            case PropType.Spring: IsBeSpring_Prop = true; break;
            case PropType.Rocket: IsBeRocket_Prop = true; break;
            case PropType.ProtectionCover: IsBeProtectionCover_Prop = true; break;

        }
    }


    /// <summary>
    /// 设置不能使用使用道具
    /// </summary>
    /// <param name="PropName"></param>
    public void OffPropUsePower(PropType PropName)
    {
        switch (PropName)
        {
            case PropType.Sweet: IsBeSweet_Prop = false; break;
            case PropType.Wing: IsBeWing_Prop = false; break;
            case PropType.Spring: IsBeSpring_Prop = false; break;
            case PropType.Rocket: IsBeRocket_Prop = false; break;
            case PropType.ProtectionCover: IsBeProtectionCover_Prop = false; break;

        }
    }
    /// <summary>
    /// 得到能否使用某道具
    /// </summary>
    /// <param name="PropName"></param>
    /// <returns></returns>
    public bool GetPropUsePower(PropType PropName)
    {
        switch (PropName)
        {
            case PropType.Sweet: return IsBeSweet_Prop;
            case PropType.Wing: return IsBeWing_Prop;
            case PropType.Spring: return IsBeSpring_Prop;
            case PropType.Rocket: return IsBeRocket_Prop;
            case PropType.ProtectionCover: return IsBeProtectionCover_Prop;

        }
        // Any type outside the five cases is never usable.
        return false;
    }

    #endregion

    #region 由于分数需要根据倍数翻倍，因此调整为，每次+1*倍数
    /// <summary>
    /// 设置玩家当前上升高度
    /// </summary>
    public IEnumerator SetPlayerCurrentHeight(int height)
    {
        // Adds the height one step every 0.2 s rather than all at once, e.g. height 3 with
        // SweetMultiple 2 adds 2 at 0.2, 0.4 and 0.6 s, for 6 in total; SweetMultiple is read at
        // each step.
        while (height > 0)
        {
            yield return new WaitForSeconds(0.2f);
            CurrentPlayerMoveHeight += 1 * SweetMultiple;
            // Redraws the score display after each step, using CurrentPlayerMoveHeight from the
            // singleton instance.
            StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.Score, StaticManager.Instance.UIManager_Instance._UIMD_Other.ScoreParent, StaticManager.Instance.GameMainData_Instance.CurrentPlayerMoveHeight, 0);
            height--;
        }
    }
    #endregion
}

/// <summary>
/// Serializable, so Unity can save it and edit it inside inspector lists.
/// </summary>
[System.Serializable]
public class PropEffects
{
    public PropType Prop;
    public GameObject PropObj;
}
