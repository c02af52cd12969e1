/*
 * Detects a two-arm wave from each hand's vertical movement. HandData stores one hand's positions
 * and reduces them to a list of Up/Down changes of direction. Each frame, CheckWaveArms feeds both
 * hands' world positions into their HandData, but only while userLostFlag is set and the wing
 * progress bar has time left. It reports success once both hands have at least three direction
 * changes. On the next frame it dispatches WingBar and clears both histories. If the user ID is
 * zero, Update picks up the current tracking user first, and SetUserIDDefault forces that lookup
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Orbbec;

//==================================================================//
//=== 运用左右手间位置差异值 判断是否有挥手 ===//
//==================================================================//

public class HandData
{
    /// <summary>
    /// Minimum rise or fall in y between two consecutive samples that counts as a move.
    /// </summary>
    private const float WAVE_THRESHOLD = 8f;

    /// <summary>
    /// Grows by one sample per call until Clear.
    /// </summary>
    private List<Vector3> HandPos;
    private List<HandMoveDerection> MoveDirection;
    
    public HandData()
    {
        HandPos = new List<Vector3>();
        MoveDirection = new List<HandMoveDerection>();
    }

    /// <summary>
    /// Returns the live list, so callers see later changes.
    /// </summary>
    public List<HandMoveDerection> getMoveDirection()
    {
        return MoveDirection;
    }

    public void Clear()
    {
        if (HandPos != null)
        {
            HandPos.Clear();
        }

        if (MoveDirection != null)
        {
            MoveDirection.Clear();
        }
    }

    public void AddHandPos(Vector3 position)
    {
        if (HandPos == null)
        {
            HandPos = new List<Vector3>();
        }

        HandPos.Add(position);
    }

    /// <summary>
    /// Compares only the two newest samples. Example: last y=100 and new y=110 gives Up, because
    /// 110 &gt; 108. A new y of 105 records nothing.
    /// </summary>
    public void CompareHandPos()
    {
        if (HandPos.Count > 1)
        {
            int count = HandPos.Count - 1;
            Vector3 Pos = HandPos[count];
            Vector3 lastPos = HandPos[count - 1];

            if (Pos.y > lastPos.y + WAVE_THRESHOLD)
            {
                UpdateHandMoveDirection(HandMoveDerection.Up);
            }
            else if (Pos.y < lastPos.y - WAVE_THRESHOLD)
            {
                UpdateHandMoveDirection(HandMoveDerection.Down);
            }
        }
    }

    /// <summary>
    /// Records only a change of direction, so Up, Up, Down is stored as Up, Down. The list always
    /// alternates.
    /// </summary>
    private void UpdateHandMoveDirection(HandMoveDerection direction)
    {
        if (MoveDirection.Count == 0)
        {
            MoveDirection.Add(direction);
        }
        else if (MoveDirection[MoveDirection.Count - 1] != direction)
        {
            MoveDirection.Add(direction);
        }
    }
}

public class CheckWaveArms : MonoBehaviour
{
    private const float WAVE_THRESHOLD = 8f;      //挥手判断阈值

    private int UserID;
    private float Confidence;


    private Vector3 curLeftHandPos, curRightHandPos;
    private WaveStatus curStatus;

	private OrbbecUser _OrbbecUser;

    /// <summary>
    /// One position and direction history per hand. Both are cleared whenever a wave succeeds,
    /// fails or is abandoned.
    /// </summary>
    private HandData leftHand = new HandData();
    private HandData rightHand = new HandData();
    private List<HandMoveDerection> leftMoveDirection = new List<HandMoveDerection>();
    private List<HandMoveDerection> rightMoveDirection = new List<HandMoveDerection>();

    #region Unity lifecycle

    // Use this for initialization
    void Start () 
    {
		// If no tracking user is found here, UserID stays 0 and Update keeps retrying.
		if (OrbbecController.Instance != null) 
        {
			_OrbbecUser = OrbbecController.Instance.getCurTrackingUser ();
			if(_OrbbecUser != null)
				UserID = _OrbbecUser.UserID;
		} 
        else 
        {
			UserID = 0;
		}

        leftHand.Clear();
        rightHand.Clear();
        curStatus = WaveStatus.None;

	}

    // Update is called once per frame
    void Update () 
    {
        // Nothing is sampled unless userLostFlag is true.
        if (OrbbecController.Instance == null || !OrbbecController.Instance.userLostFlag)
            return;

        if (UserID == 0)
        {
            _OrbbecUser = OrbbecController.Instance.getCurTrackingUser();
            if (_OrbbecUser != null)
                UserID = _OrbbecUser.UserID;
        }
        else
        {
            // Sampling happens only while the wing bar has time left. When time runs out, the
            // status becomes Fail and both histories are cleared every frame.
            if (StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.TimeRemaining > 0)
            {
                if (curStatus == WaveStatus.InProgress || curStatus == WaveStatus.None)
                {
                    // Both lookups write into the same Confidence field, so only the right hand's
                    // value remains.
                    curLeftHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(UserID, SkeletonType.LeftHand, ref Confidence);
                    leftHand.AddHandPos(curLeftHandPos);

                    curRightHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(UserID, SkeletonType.RightHand, ref Confidence);
                    rightHand.AddHandPos(curRightHandPos);

                    leftHand.CompareHandPos();
                    rightHand.CompareHandPos();

                    bool isWave = HandMovePattern(leftHand, rightHand);
                    if (isWave)
                    {
                        curStatus = WaveStatus.Success;
                    }
                    else
                    {
                        curStatus = WaveStatus.InProgress;
                    }
                }
                else if (curStatus == WaveStatus.Success)
                {
                    StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.WingBar, null);
                    curStatus = WaveStatus.None;
                    reset();
                }
                else
                {
                    // Handles Fail once time is available again: it returns to None with cleared
                    // histories so sampling resumes next frame.
                    curStatus = WaveStatus.None;
                    reset();
                }
            }
            else
            {
                curStatus = WaveStatus.Fail;
                reset();
            }
        }
    }

    #endregion

    #region Functions

    /// <summary>
    /// Each direction list alternates, so rightDirection[0] and rightDirection[1] differ, and one
    /// of them always equals leftDirection[0]. The result therefore depends only on both hands
    /// having at least three direction changes.
    /// </summary>
    private bool HandMovePattern(HandData left, HandData right)
    {
        List<HandMoveDerection> leftDirection   = left.getMoveDirection();
        List<HandMoveDerection> rightDirection  = right.getMoveDirection();
        if (leftDirection.Count < 3 || rightDirection.Count < 3)   return false;

        if (leftDirection[0] == rightDirection[0] || leftDirection[0] == rightDirection[1])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Makes the next Update fetch the tracking user's ID again.
    /// </summary>
    public void SetUserIDDefault()
    {
        UserID = 0;
    }

    private void reset()
    {
        leftHand.Clear();
        rightHand.Clear();
    }

    #endregion
}
