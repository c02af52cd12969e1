/*
 * Reports LiftRightHands when the right hand's world y is above both the neck's and the left
 * hand's; otherwise it reports None.
 */
using UnityEngine;
using Orbbec;

public class CheckPlayerRiseRightHand : CheckSkeletonBase
{

    public CheckPlayerRiseRightHand() { }

    public override EventEnum compare(int UserTrackerID)
    {
        float confidence = 0;
        Vector3 curHeadPos = OrbbecManager.Instance.GetSkeletonWorldPos(UserTrackerID, SkeletonType.Head, ref confidence);
        Vector3 curNeckPos = OrbbecManager.Instance.GetSkeletonWorldPos(UserTrackerID, SkeletonType.Neck, ref confidence);
        Vector3 curRightHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(UserTrackerID, SkeletonType.RightHand, ref confidence);
        Vector3 curLeftHandPos = OrbbecManager.Instance.GetSkeletonWorldPos(UserTrackerID, SkeletonType.LeftHand, ref confidence);
        return (curRightHandPos.y > curNeckPos.y && curRightHandPos.y > curLeftHandPos.y) ? EventEnum.LiftRightHands : EventEnum.None;
    }

    /// <summary>
    /// Forwards to the ID-based check using the user's UserID.
    /// </summary>
    public override EventEnum compare(OrbbecUser curUser)
    {
        return compare(curUser.UserID);
    }

}
