/*
 * Reuses inactive GameObjects grouped by a pool name, so spawning does not always instantiate.
 * Create asks Get for the first inactive object in the named list and instantiates and registers a
 * copy only when none is free, then places and activates the object. recycle only deactivates an
 * object, which makes Get hand it out again. Active state is the only in-use marker. ClearPool
 * destroys a whole list after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{
    /// <summary>
    /// 工具列表
    /// </summary>
    public Dictionary<string, List<GameObject>> dic = new Dictionary<string, List<GameObject>>();

    private void Add(string poolName, GameObject obj)
    {
        if (!dic.ContainsKey(poolName))
        {
            dic.Add(poolName, new List<GameObject>());
        }

        dic[poolName].Add(obj);
    }

    public delegate void Fun(GameObject obj);
    public GameObject Create(string poolName, GameObject obj, Vector3 pos, Quaternion qua)
    {
        GameObject poolObj = Get(poolName);

        if (poolObj == null)
        {
            // New objects join their list while active, so Get skips them until they are recycled.
            poolObj = Instantiate(obj, pos, qua);
            Add(poolName, poolObj);
        }
        poolObj.transform.position = pos;
        poolObj.transform.rotation = qua;
        poolObj.SetActive(true);
        return poolObj;
    }

    /// <summary>
    /// Same as the other overload, plus an optional callback that runs after the object is
    /// activated.
    /// </summary>
    public GameObject Create(string poolName, GameObject obj, Vector3 pos, Quaternion qua,Fun fun)
    {
        GameObject poolObj = Get(poolName);

        if (poolObj == null)
        {
            poolObj = Instantiate(obj, pos, qua);
            Add(poolName, poolObj);
        }
        poolObj.transform.position = pos;
        poolObj.transform.rotation = qua;
        poolObj.SetActive(true);
        if (fun != null)
        {
            fun(poolObj);
        }
        return poolObj;
    }
    public GameObject Get(string poolName)
    {
        if (dic.ContainsKey(poolName))
        {
            foreach (var item in dic[poolName])
            {
                // Destroyed objects compare equal to null in Unity and are skipped.
                if (item != null)
                {
                    if (!item.activeSelf)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 保存的物体不再使用
    /// </summary>
    /// <param name="obj"></param>
    public void recycle(GameObject obj)
    {
        obj.SetActive(false);
    }
    /// <summary>
    /// 清除Pool中的所有游戏物体
    /// </summary>
    /// <param name="poolName"></param>
    /// <returns></returns>
    public IEnumerator ClearPool(string poolName)
    {
        // Waits 3 s, then destroys one object every 0.05 s, e.g. 20 objects take about 1 s more;
        // the list is cleared only after the last one.
        yield return new WaitForSeconds(3);
        if (dic.ContainsKey(poolName))
        {
            for (int i = 0; i < dic[poolName].Count; i++)
            {
                Destroy(dic[poolName][i]);
                yield return new WaitForSeconds(0.05f);
            }
            dic[poolName].Clear();
        }
    }
}
