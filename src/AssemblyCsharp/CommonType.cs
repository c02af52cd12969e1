/*
 * Defines data types and callback signatures in the Orbbec namespace: buffer dimensions, a manager
 * settings record whose switches are int fields, a hand record pairing two Point3D positions, a
 * catch state enum, and delegates for hand, user, log, init, device removal and event
 * notifications. None of these types carry behaviour.
 */
using System;
using UnityEngine;

namespace Orbbec
{
    public struct BufferSize
    {
        public int DepthXSize;
        public int DepthYSize;
        public int DepthZSize;

        public int ImageXSize;
        public int ImageYSize;
    };

    public struct OrbbecManagerParams
    {
        public int IsUseHandsTracker;
        public int IsUseUserGenerator;
        public int IsTrackingSkeleton;
        public int IsUseDepth;
        public int IsUseUserImage;
        public int IsUseUVC;
        public int IsUseBackRemoval;
        public int IsUseUserLabel;
        public int IsUseCatch;
        public int IsCustomResolution;
        public int CustomDepthXSize;
        public int CustomDepthYSize;
        public int CustomImageXSize;
        public int CustomImageYSize;
        public int MaxHandNum;
    };

    public struct HandInfo
    {
        public Point3D CurHandsPos;
        public Point3D OriginHandsPos;
    }

    public enum CatchState
    {
        UnCatch,
        /// <summary>
        /// UnCatch is 0 and Catching is set to 2, so Release becomes 3 and no member has the value
        /// 1.
        /// </summary>
        Catching = 2,
        Release
    };

    public delegate void HandCreateFunc(int HandID);
    public delegate void HandLostFunc(int HandID);
    public delegate void OrbbecInitCallBack();
    public delegate void OnLogCallBack(int lev, String log);
    public delegate void OnUserUpdate();
    public delegate void OnDeviceRemoveCallBack();
    public delegate void OnEventCallBack();
    public delegate void UserEnterFunc(int UserID);
    public delegate void UserLostFunc(int UserID);
}//end namespace Orbbec
