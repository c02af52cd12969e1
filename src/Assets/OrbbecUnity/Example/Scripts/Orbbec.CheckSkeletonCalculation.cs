/*
 * Provides the base that skeleton checkers derive from, plus two vector helpers. Every DeltaData
 * overload returns false and every compare overload returns None, so a subclass overrides only the
 * overloads it uses and the rest report no event.
 */
using System.Collections.Generic;
using UnityEngine;
using Orbbec;

public abstract class CheckSkeletonBase
{
    public float confidence;
    public OrbbecUser curUser;
    public OrbbecUser prevUser;
    public Queue<OrbbecUser> UserQueue;

    protected CheckSkeletonBase() { }

    public virtual bool DeltaData(int UserTrackerID)
    {
        return false;
    }
    public virtual bool DeltaData(OrbbecUser cUser)
    {
        return false;
    }
    public virtual bool DeltaData(OrbbecUser cUser, OrbbecUser pUser)
    {
        return false;
    }
    public virtual bool DeltaData(OrbbecUser cUser, Queue<Vector3> joint)
    {
        return false;
    }
    public virtual bool DeltaData(OrbbecUser cUser, Queue<OrbbecUser> queue)
    {
        return false;
    }
    public virtual EventEnum compare(int UserTrackerID)
    {
        return EventEnum.None;
    }
    public virtual EventEnum compare(OrbbecUser cUser)
    {
        return EventEnum.None;
    }
    public virtual EventEnum compare(OrbbecUser cUser, OrbbecUser pUser)
    {
        return EventEnum.None;
    }
    public virtual EventEnum compare(OrbbecUser cUser, Queue<OrbbecUser> queue)
    {
        return EventEnum.None;
    }
    public virtual EventEnum compare(OrbbecUser cUser, Queue<Vector3> joint)
    {
        return EventEnum.None;
    }
}

public static class CheckSkeletonCalculation
{
    /// <summary>
    /// Returns the displacement pointing from the first point to the second; for example, (1,2,3)
    /// to (4,6,3) gives (3,4,0).
    /// </summary>
    public static Vector3 getAxis(Vector3 from, Vector3 to)
    {
        return to - from;
    }

    /// <summary>
    /// Drops z and returns the unsigned angle in degrees, from 0 to 180, between the two vectors;
    /// for example, (1,0,5) and (0,1,-3) give 90.
    /// </summary>
    public static float calculateAngleXY(Vector3 from, Vector3 to)
    {
        Vector2 a = new Vector2(from.x, from.y);
        Vector2 b = new Vector2(to.x, to.y);
        return Vector2.Angle(a, b);
    }
}
