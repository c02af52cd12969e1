/*
 * Tracks one user's skeleton across frames and turns poses into game events. UpdateUser stores the
 * latest user and seeds prevUser, and it can keep five-entry histories of user clones and of one
 * joint's world position. doChecking runs the registered raise-hand checkers, and the hand-angle
 * methods read joints from OrbbecManager and dispatch through the event manager. The user and
 * queue fields are static and shared; the constructor resets curUser, prevUser and CheckList. The
 * hand-angle methods read curUser.UserID, so UpdateUser must run first or they throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Orbbec;

public class CheckSingleSkeletonMaster
{
    private static CheckSingleSkeletonMaster instance = null;
    public bool keepUserQueue;
    public bool keepJointQueue;
    private static OrbbecUser curUser = null;
    private static OrbbecUser prevUser = null;
    private static Queue<OrbbecUser> UserQueue;
    private static Queue<Vector3> UserJoint;

    public SkeletonType jointName;
    /// <summary>
    /// Static but reassigned by the constructor, so creating another instance drops checkers added
    /// earlier.
    /// </summary>
    public static List<CheckSkeletonBase> CheckList;
    public bool IsCheckUserExit;
    public bool IsCheckUserQuit;

    public CheckSingleSkeletonMaster()
    {
        curUser = null;
        prevUser = null;
        CheckList = new List<CheckSkeletonBase>();
        keepJointQueue = false;
        keepUserQueue = false;
    }

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static CheckSingleSkeletonMaster Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CheckSingleSkeletonMaster();
            }
            return instance;
        }
    }

    /// <summary>
    /// curUser keeps the passed reference itself, while prevUser and the queue receive a clone
    /// whose arrays go through the copy helpers.
    /// </summary>
    public void UpdateUser(OrbbecUser cUser)
    {
        float confidence = 0f;
        curUser = cUser;
        ClonableOrbbecUser curUserClone = new ClonableOrbbecUser(cUser.UserID);
        curUserClone.BoneScreenPos = curUserClone.copyVector3Array(cUser.BoneScreenPos);
        curUserClone.BoneRotator = curUserClone.copyQuaternionArray(cUser.BoneRotator);
        curUserClone.BoneWorldPos = curUserClone.copyVector3Array(cUser.BoneWorldPos);

        // prevUser is seeded only on the first call; after that, only doChecking replaces it.
        if (prevUser == null)
        {
            prevUser = (OrbbecUser)curUserClone.Clone();
        }

        if (keepUserQueue)
        {
            if (UserQueue == null) UserQueue = new Queue<OrbbecUser>(5);
            // Dropping the oldest entry first keeps at most five; with five stored, the next call
            // removes the first and then adds one.
            if (UserQueue.Count >= 5) UserQueue.Dequeue();
            OrbbecUser clonedUser = (OrbbecUser)curUserClone.Clone();
            // If an equal entry is already queued, nothing is added, so this call leaves one entry
            // fewer.
            if (!UserQueue.Contains(clonedUser)) UserQueue.Enqueue(clonedUser);
        }
        if (keepJointQueue && jointName != SkeletonType.Invalid)
        {
            if (UserJoint == null) UserJoint = new Queue<Vector3>(5);
            if (UserJoint.Count >= 5) UserJoint.Dequeue();

            // Read from OrbbecManager by user ID, not from cUser's own arrays.
            Vector3 curJointPos = OrbbecManager.Instance.GetSkeletonWorldPos(curUser.UserID, jointName, ref confidence);
            UserJoint.Enqueue(curJointPos);
        }
    }

    public void addChecker(CheckSkeletonBase c)
    {
        CheckList.Add(c);
    }

    public void removeChecker(CheckSkeletonBase c)
    {
        CheckList.Remove(c);
    }

    /// <summary>
    /// Only CheckPlayerRiseLeftHand and CheckPlayerRiseRightHand instances are evaluated; other
    /// checkers, or a null curUser, leave triggerID as None.
    /// </summary>
    public void doChecking()
    {
        EventEnum triggerID = EventEnum.None;
        if (CheckList == null || CheckList.Count == 0) return;
        foreach (CheckSkeletonBase c in CheckList)
        {
            if (c is CheckPlayerRiseLeftHand || c is CheckPlayerRiseRightHand)
            {
                if (curUser != null)
                {
                    triggerID = c.compare(curUser);
                }
            }

            // The first non-None result snapshots curUser into prevUser and ends the loop, so
            // later checkers are skipped; the event value itself is not returned.
            if (triggerID != EventEnum.None)
            {
                ClonableOrbbecUser curUserClone = new ClonableOrbbecUser(curUser);
                prevUser = (OrbbecUser)curUserClone.Clone();
                prevUser.BoneScreenPos = curUserClone.copyVector3Array(curUser.BoneScreenPos);
                prevUser.BoneRotator = curUserClone.copyQuaternionArray(curUser.BoneRotator);
                prevUser.BoneWorldPos = curUserClone.copyVector3Array(curUser.BoneWorldPos);
                return;
            }
        }

    }

    /// <summary>
    /// Works in the XY plane by zeroing z. The method fires only when the left hand is above the
    /// shoulder, at least level with the elbow, and at a smaller x than the shoulder. The value is
    /// the angle between shoulder-to-hand and torso-to-neck: 0 for a hand straight above the
    /// shoulder, growing toward 90 as the hand drops toward shoulder level.
    /// </summary>
    public void CheckLeftHandAttack()
    {
        float value = 0f;
        float confidence = 0f;
        int userID = curUser.UserID;

        Vector3 curHeadPos = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.Neck, ref confidence);
        Vector3 curBodyPos = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.Torso, ref confidence);
        Vector3 curDirPosU = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.LeftElbow, ref confidence);
        Vector3 curDirPosD = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.LeftShoulder, ref confidence);
        Vector3 curHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.LeftHand, ref confidence);

        curHeadPos.z = 0;
        curBodyPos.z = 0;
        curDirPosU.z = 0;
        curDirPosD.z = 0;
        curHandPos.z = 0;

        if (curHandPos.y > curDirPosD.y && curHandPos.y >= curDirPosU.y && curHandPos.x < curDirPosD.x)
        {
            value = Vector3.Angle((curHandPos - curDirPosD).normalized, (curHeadPos - curBodyPos).normalized);
        }
        else
        {
            return;
        }
        // Vector3.Angle gives 0 to 180, so this keeps angles up to 90, which travel with the
        // event.
        if (value < 0 || value > 90) return;

        StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.LiftLeftHands, value);
    }

    /// <summary>
    /// Mirrors CheckLeftHandAttack with the right-side joints, except that the hand must lie at a
    /// larger x than the shoulder.
    /// </summary>
    public void CheckRightHandAttack()
    {
        float value = 0f;
        float confidence = 0f;
        int userID = curUser.UserID;

        Vector3 curHeadPos = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.Neck, ref confidence);
        Vector3 curBodyPos = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.Torso, ref confidence);
        Vector3 curDirPosU = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.RightElbow, ref confidence);
        Vector3 curDirPosD = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.RightShoulder, ref confidence);
        Vector3 curHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(userID, SkeletonType.RightHand, ref confidence);

        curHeadPos.z = 0;
        curBodyPos.z = 0;
        curDirPosU.z = 0;
        curDirPosD.z = 0;
        curHandPos.z = 0;

        if (curHandPos.y > curDirPosD.y && curHandPos.y >= curDirPosU.y && curHandPos.x > curDirPosD.x)
        {
            value = Vector3.Angle((curHandPos - curDirPosD).normalized, (curHeadPos - curBodyPos).normalized);
        }
        else
        {
            return;
        }
        if (value < 0 || value > 90) return;

        StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.LiftRightHands, value);
    }

    /// <summary>
    /// The dot product of the unit hand-to-shoulder and torso-to-head vectors is the cosine of
    /// their angle; being within 0.1 of 0.707 (cos 45) means about 36 to 53 degrees, with the hand
    /// below the shoulder. A hand at a smaller x than the elbow dispatches nothing; otherwise each
    /// enabled flag dispatches true or false on every call.
    /// </summary>
    public void IsRightHandAngle45()
    {
        int curUserTrackerID = curUser.UserID;
        float confidence = 0;

        Vector3 curRightHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(curUserTrackerID, SkeletonType.RightHand, ref confidence);
        Vector3 curRightElbowPos = OrbbecManager.Instance.GetSkeletonWorldPos(curUserTrackerID, SkeletonType.RightElbow, ref confidence);
        Vector3 curRightShoulderPos = OrbbecManager.Instance.GetSkeletonWorldPos(curUserTrackerID, SkeletonType.RightShoulder, ref confidence);
        Vector3 curHeadPos = OrbbecManager.Instance.GetSkeletonWorldPos(curUserTrackerID, SkeletonType.Head, ref confidence);
        Vector3 curTorso = OrbbecManager.Instance.GetSkeletonWorldPos(curUserTrackerID, SkeletonType.Torso, ref confidence);

        curRightHandPos.z = 0;
        curRightElbowPos.z = 0;
        curRightShoulderPos.z = 0;
        curHeadPos.z = 0;
        curTorso.z = 0;

        if (curRightHandPos.x < curRightElbowPos.x) return;
        float angle = Vector3.Dot((curRightShoulderPos - curRightHandPos).normalized, (curHeadPos - curTorso).normalized);
        if (Mathf.Abs(angle - 0.707f) < 0.1f)
        {
            if (IsCheckUserExit)
            {
                StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.UserExit, true);
            }
            if (IsCheckUserQuit)
            {
                StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.QuitGame, true);
            }
        }
        else
        {
            if (IsCheckUserExit)
            {
                StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.UserExit, false);
            }
            if (IsCheckUserQuit)
            {
                StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.QuitGame, false);
            }
        }
    }

    #region Functions

    /// <summary>
    /// Returns null for Invalid. With modifyData, x above 0.75 becomes -1, x below 0.25 becomes 1,
    /// and values in between become 2(1 - 2x), so 0.5 gives 0 and 0.3 gives 0.8, meeting the clamps
    /// at both ends. Hand joints also get y mapped to 1 - 2y, so 0 gives 1 and 1 gives -1; z
    /// becomes 0.
    /// </summary>
    public UserSkeletonEventArgs getUserSkeletonPositionArgs(int UserID, SkeletonType skeleton, bool modifyData = false)
    {
        if (skeleton == SkeletonType.Invalid) return null;
        float confidence = 0f;
        UserSkeletonEventArgs value = new UserSkeletonEventArgs(UserID, skeleton);
        value.Screenposition = OrbbecManager.Instance.GetSkeletonScreenPercentPos(UserID, skeleton, ref confidence);
        if (modifyData)
        {
            float x = value.Screenposition.x;
            float y = value.Screenposition.y;
            if (x > 0.75f)
                x = -1f; else if (x < 0.25f) x = 1f; else x = 2 * (x * -2 + 1);
            if (skeleton == SkeletonType.LeftHand || skeleton == SkeletonType.RightHand)
                y = y * -2 + 1;
            value.Screenposition = new Vector3(x, y, 0);
        }
        value.Worldposition = OrbbecManager.Instance.GetSkeletonWorldPos(UserID, skeleton, ref confidence);
        return value;
    }

    #endregion
}
