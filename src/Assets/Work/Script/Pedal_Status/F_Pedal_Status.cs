/*
 * Base for pedal types: a name field plus empty virtual hooks for enabling, collision and the
 * landing effect, which subclasses override.
 */
using UnityEngine;

/// <summary>
/// 踏板父类
/// </summary>
public class F_Pedal_Status : MonoBehaviour
{
    public string PedalName;

    public virtual void OnEnable()
    {
    }

    /// <summary>
    /// 玩家踩到踏板时的功能
    /// </summary>
    public virtual void SpecialFunction()
    {
    }

    public virtual void OnCollisionEnter(Collision other)
    {
    }
}
