/*
 * Base pickup: when a collider tagged Player enters it, it runs the overridable SpecialFunction,
 * whose base only plays the eat sound, then returns itself to the prop recycler.
 */
using UnityEngine;

/// <summary>
/// 道具父类，玩家碰到道具即吃掉道具
/// </summary>
public class F_Prop_Status : MonoBehaviour
{
    /// <summary>
    /// 道具特效，父类播放吃道具的声音
    /// </summary>
    public virtual void SpecialFunction()
    {
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.EatProp, false);
    }

    public virtual void OnDisable()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals(Tags.Player))
        {
            SpecialFunction();
            StaticManager.Instance.PropCreateRecycle_Instance.Recycle(gameObject);
        }
    }
}
