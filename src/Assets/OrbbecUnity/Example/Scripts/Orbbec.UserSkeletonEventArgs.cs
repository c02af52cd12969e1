/*
 * Carries one user's joint data to event listeners: the user ID, the joint type, and screen and
 * world positions. The ID-taking constructors set both positions to zero, and the one-argument
 * form marks the joint as Invalid, so callers fill in positions afterwards.
 */
using System;
using UnityEngine;
using Orbbec;

//==================================================================//
//=== 定義傳送骨架參数 ===//
//==================================================================//
public class UserSkeletonEventArgs : EventArgs
{
    public UserSkeletonEventArgs() { }

    public UserSkeletonEventArgs(int userID)
    {
        UserID = userID;
        skeleton = SkeletonType.Invalid;
        Screenposition = Vector3.zero;
        Worldposition = Vector3.zero;
    }

    public UserSkeletonEventArgs(int userID, SkeletonType aSkeleton)
    {
        UserID = userID;
        skeleton = aSkeleton;
        Screenposition = Vector3.zero;
        Worldposition = Vector3.zero;
    }

    public int UserID { get; set; }

    public SkeletonType skeleton { get; set; }

    public Vector3 Screenposition { get; set; }

    public Vector3 Worldposition { get; set; }
}
