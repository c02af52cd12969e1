/*
 * Base for the classes that create and recycle pooled objects. Every Create overload ends in the
 * pool's Create, keyed by the prefab's name and using the prefab's own rotation. The string
 * overload turns the name into a ResourceName first, and Enum.Parse throws for an unknown name.
 * The posX overload places the object at y 0, z 0. Recycle(obj) gives the object back to the pool.
 * The parameterless Recycle and Destroy do nothing here and are left for subclasses.
 */
using UnityEngine;

/// <summary>
/// 资源创建与回收的父类
/// </summary>
public class F_Resource_Status : MonoBehaviour
{
    public virtual GameObject Create(GameObject obj, Vector3 pos)
    {
        return StaticManager.Instance.GameObjectPool_Instance.Create(obj.name, obj, pos, obj.transform.rotation);
    }

    public virtual GameObject Create(GameObject obj, float posX)
    {
        return Create(obj, new Vector3(posX, 0, 0));
    }

    public virtual GameObject Create(string name, Vector3 pos)
    {
        return Create(StaticManager.Instance.ResourcesManager_Instance.GetResource((ResourceName)System.Enum.Parse(typeof(ResourceName), name)), pos);
    }

    /// <summary>
    /// 回收玩家下方不再需要的物体
    /// </summary>
    public virtual void Recycle()
    {
    }

    public virtual void Recycle(GameObject obj)
    {
        StaticManager.Instance.GameObjectPool_Instance.recycle(obj);
    }

    /// <summary>
    /// 游戏结束时清除池中的物体
    /// </summary>
    public virtual void Destroy()
    {
    }
}
