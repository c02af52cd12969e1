/*
 * Follows one camera user per frame and passes that user's state to the game. Update reads the
 * current user ids, drops a tracked user who has gone, picks a new one if none is tracked, and
 * sends UserLost or UserDistinguish events depending on the current game screen. It then feeds
 * that user's skeleton to CheckSingleSkeletonMaster and calls the torso and right-hand callbacks.
 * DropAllUsers marks everyone now present as ignored, and Update only forgets those ids once they
 * leave the camera's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Orbbec;

/// <summary>
/// 体感摄像头与游戏的桥梁：跟踪用户，派发识别、丢失、距离和动作
/// </summary>
public class OrbbecController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Any later copy destroys its own object, so this field keeps pointing
    /// at the first one.
    /// </summary>
    public static OrbbecController Instance;

    /// <summary>
    /// 身体(躯干)移动的回调
    /// </summary>
    public EventHandler<UserSkeletonEventArgs> UserMoveCallback;
    /// <summary>
    /// 右手移动的回调
    /// </summary>
    public EventHandler<UserSkeletonEventArgs> UserHandMoveCallback;

    /// <summary>
    /// 是否跟踪到用户
    /// </summary>
    public bool userLostFlag;
    /// <summary>
    /// 待机界面扫描时用户离开
    /// </summary>
    public bool IdleMainUserLost;

    private int curUserID;
    private bool IsUserLostInGame;
    /// <summary>
    /// Ids that DropAllUsers gave up on. While an id stays in this list it is never picked as the
    /// tracked user.
    /// </summary>
    private List<int> droppedUsers = new List<int>();

    /// <summary>
    /// 体感摄像头资源是否已初始化
    /// </summary>
    public bool IsInit3DCameraRes
    {
        get { return OrbbecManager.Instance != null; }
    }

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // Keeps the controller alive across scene loads, so the tracked user and the lost flags
        // carry over from one scene to the next.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        EventManager events = StaticManager.Instance.EventManager_Instance;
        if (OrbbecManager.Instance == null || events == null)
        {
            return;
        }
        int[] users = OrbbecManager.Instance.GetUserArray();
        // Removes dropped ids that are no longer reported by the camera. A user who leaves and
        // comes back can then be tracked again.
        droppedUsers.RemoveAll(id => Array.IndexOf(users, id) < 0);

        //当前用户离开
        if (curUserID != 0 && Array.IndexOf(users, curUserID) < 0)
        {
            // An id of zero means no user is tracked, so the next block looks for a replacement in
            // this same frame.
            curUserID = 0;
            userLostFlag = false;
            if (StaticManager.CurrentGame == CurrentGameInterface.MainGameScene)
            {
                IsUserLostInGame = true;
                events.DispatchListener(EventEnum.UserLost, true);
            }
            else if (StaticManager.CurrentGame == CurrentGameInterface.MainIdleScene || StaticManager.CurrentGame == CurrentGameInterface.CGIdleScene)
            {
                IdleMainUserLost = true;
            }
        }

        //跟踪新用户
        if (curUserID == 0)
        {
            // Array.Find returns 0 when nothing matches, which keeps the "no user" meaning. For
            // example, with users [3, 5] and 3 dropped, the tracked user becomes 5.
            curUserID = Array.Find(users, id => !droppedUsers.Contains(id));
            if (curUserID == 0)
            {
                return;
            }
            userLostFlag = true;
            // The "found again" event is sent only when a loss was reported during the game, so it
            // always pairs with an earlier UserLost true.
            if (IsUserLostInGame)
            {
                IsUserLostInGame = false;
                events.DispatchListener(EventEnum.UserLost, false);
            }
        }
        if (StaticManager.CurrentGame != CurrentGameInterface.MainGameScene)
        {
            // Sent every frame while a user is tracked outside the main game, not once per new
            // user.
            events.DispatchListener(EventEnum.UserDistinguish);
        }

        // The user has to be updated before the checks below, or they would run on the previous
        // frame's skeleton.
        CheckSingleSkeletonMaster.Instance.UpdateUser(OrbbecManager.Instance.GetUser(curUserID));
        CheckSingleSkeletonMaster.Instance.doChecking();
        CheckSingleSkeletonMaster.Instance.CheckLeftHandAttack();
        CheckSingleSkeletonMaster.Instance.CheckRightHandAttack();
        CheckSingleSkeletonMaster.Instance.IsRightHandAngle45();

        // The result is stored back because Raise may remove handlers from the delegate.
        UserMoveCallback = Raise(UserMoveCallback, SkeletonType.Torso);
        UserHandMoveCallback = Raise(UserHandMoveCallback, SkeletonType.RightHand);
    }

    /// <summary>
    /// 回调当前用户的关节位置，去掉已卸载场景里的脚本
    /// </summary>
    EventHandler<UserSkeletonEventArgs> Raise(EventHandler<UserSkeletonEventArgs> callback, SkeletonType skeleton)
    {
        if (callback == null)
        {
            return null;
        }
        UserSkeletonEventArgs args = CheckSingleSkeletonMaster.Instance.getUserSkeletonPositionArgs(curUserID, skeleton, true);
        foreach (EventHandler<UserSkeletonEventArgs> handler in callback.GetInvocationList())
        {
            // The cast makes the comparison use Unity's null check, which is true for destroyed
            // components. Handlers whose Target is null, such as static methods, are removed as
            // well.
            if ((UnityEngine.Object)handler.Target == null)
            {
                callback -= handler;
            }
            else
            {
                handler(this, args);
            }
        }
        return callback;
    }

    /// <summary>
    /// 放弃当前所有用户，离开后再进入才会重新跟踪
    /// </summary>
    public void DropAllUsers()
    {
        if (OrbbecManager.Instance != null)
        {
            droppedUsers.AddRange(OrbbecManager.Instance.GetUserArray());
        }
        curUserID = 0;
        userLostFlag = false;
        IsUserLostInGame = false;
    }

    public Texture2D getUserLabelImage()
    {
        return OrbbecManager.Instance == null ? null : OrbbecManager.Instance.GetUserLabelImage();
    }

    /// <summary>
    /// 摄像头打开时返回true，user为当前跟踪用户，没有时UserID为0
    /// </summary>
    public bool GetCurUserData(out OrbbecUser user)
    {
        // Returns false only when the camera manager is missing. If the camera is open but no user
        // is tracked, it returns an empty user instead of null.
        user = OrbbecManager.Instance == null ? null : OrbbecManager.Instance.GetUser(curUserID) ?? new OrbbecUser();
        return user != null;
    }

    public OrbbecUser getCurTrackingUser()
    {
        return OrbbecManager.Instance == null ? null : OrbbecManager.Instance.GetUser(curUserID);
    }
}
