// Stand-in for the Orbbec depth camera and its Unity SDK (a device can't be had here). OrbbecManager.Instance
// exists while the camera is open; the users in front of it and their joints, in millimetres, are fed by the host
// (the example's input file, or a test). Screen positions come through a pinhole projection of a 640x480 image;
// the user-label image is a blank texture.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Orbbec
{
    public struct Point3D { public float X, Y, Z; }

    public enum SkeletonType { Invalid, Head, Neck, Torso, LeftShoulder, LeftElbow, LeftHand, RightShoulder, RightElbow, RightHand }

    public class OrbbecUser
    {
        public int UserID;
        public Vector3[] BoneScreenPos;
        public Quaternion[] BoneRotator;
        public Vector3[] BoneWorldPos;
    }

    public class ClonableOrbbecUser : OrbbecUser, ICloneable
    {
        public ClonableOrbbecUser(int userID) { UserID = userID; }
        public ClonableOrbbecUser(OrbbecUser user) : this(user.UserID) { }
        public Vector3[] copyVector3Array(Vector3[] source) => (Vector3[])source?.Clone();
        public Quaternion[] copyQuaternionArray(Quaternion[] source) => (Quaternion[])source?.Clone();
        public object Clone() => MemberwiseClone();
    }

    public class OrbbecManager
    {
        const float Focal = 570.3f, Width = 640, Height = 480;
        readonly SortedDictionary<int, Vector3[]> users = new SortedDictionary<int, Vector3[]>();
        readonly Texture2D label = new Texture2D((int)Width, (int)Height) { name = "UserLabel" };

        public static OrbbecManager Instance { get; private set; }

        /// <summary>Host: the camera is plugged in and open.</summary>
        public static OrbbecManager Open() => Instance = new OrbbecManager();

        /// <summary>Host: a person steps in at x, z (mm), standing with arms down.</summary>
        public void AddUser(int id, float x, float z)
        {
            var joints = new Vector3[Enum.GetValues(typeof(SkeletonType)).Length];
            void Set(SkeletonType t, float dx, float y) => joints[(int)t] = new Vector3(x + dx, y, z);
            Set(SkeletonType.Head, 0, 550); Set(SkeletonType.Neck, 0, 400); Set(SkeletonType.Torso, 0, 100);
            Set(SkeletonType.LeftShoulder, -180, 380); Set(SkeletonType.LeftElbow, -200, 100); Set(SkeletonType.LeftHand, -200, -150);
            Set(SkeletonType.RightShoulder, 180, 380); Set(SkeletonType.RightElbow, 200, 100); Set(SkeletonType.RightHand, 200, -150);
            users[id] = joints;
        }
        /// <summary>Host: a joint of a user moves to a position in mm.</summary>
        public void SetJoint(int id, SkeletonType joint, Vector3 millimetres) { if (users.ContainsKey(id)) users[id][(int)joint] = millimetres; }
        /// <summary>Host: a person leaves the camera's view.</summary>
        public void RemoveUser(int id) => users.Remove(id);

        public int[] GetUserArray() => users.Keys.ToArray();

        public Vector3 GetSkeletonWorldPos(int userID, SkeletonType joint, ref float confidence)
        {
            bool known = users.TryGetValue(userID, out Vector3[] joints);
            confidence = known ? 1 : 0;
            return known ? joints[(int)joint] : Vector3.zero;
        }

        public Vector3 GetSkeletonScreenPercentPos(int userID, SkeletonType joint, ref float confidence)
        {
            Vector3 p = GetSkeletonWorldPos(userID, joint, ref confidence);
            return p.z <= 0 ? Vector3.zero : new Vector3((Width / 2 + Focal * p.x / p.z) / Width, (Height / 2 - Focal * p.y / p.z) / Height, 0);
        }

        public Vector3 GetUserCOM(int userID)
        {
            float confidence = 0;
            return GetSkeletonWorldPos(userID, SkeletonType.Torso, ref confidence);
        }

        /// <summary>The user's joints, as the SDK hands a tracked user over.</summary>
        public OrbbecUser GetUser(int userID)
        {
            if (!users.TryGetValue(userID, out Vector3[] joints)) return null;
            float confidence = 0;
            return new OrbbecUser
            {
                UserID = userID, BoneWorldPos = (Vector3[])joints.Clone(), BoneRotator = new Quaternion[joints.Length],
                BoneScreenPos = joints.Select((_, i) => GetSkeletonScreenPercentPos(userID, (SkeletonType)i, ref confidence)).ToArray()
            };
        }

        public Texture2D GetUserLabelImage() => label;

        public void DoDestroy() { if (Instance == this) Instance = null; }

        /// <summary>Ends the application.</summary>
        public static void DoExit() => Application.Quit();
    }
}
