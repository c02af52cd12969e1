using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{
    /// <summary>
    /// 工具列表
    /// </summary>
    public Dictionary<string, List<GameObject>> dic = new Dictionary<string, List<GameObject>>();

    private void Add(string Typeof, GameObject obj)
    {
        if (!dic.ContainsKey(Typeof))
        {
            dic.Add(Typeof, new List<GameObject>());
        }

        dic[Typeof].Add(obj);
    }

    public delegate void Fun(GameObject obj);
    public GameObject Create(string Typeof, GameObject obj, Vector3 pos, Quaternion qua)
    {
        GameObject Temp = Get(Typeof);

        if (Temp == null)
        {
            Temp = Instantiate(obj, pos, qua) as GameObject;
            Add(Typeof, Temp);
        }
        Temp.transform.position = pos;
        Temp.transform.rotation = qua;
        Temp.SetActive(true);
        return Temp;
    }

    public GameObject Create(string Typeof, GameObject obj, Vector3 pos, Quaternion qua,Fun fun)
    {
        GameObject Temp = Get(Typeof);

        if (Temp == null)
        {
            Temp = Instantiate(obj, pos, qua) as GameObject;
            Add(Typeof, Temp);
        }
        Temp.transform.position = pos;
        Temp.transform.rotation = qua;
        Temp.SetActive(true);
        if (fun != null)
        {
            fun(Temp);
        }
        return Temp;
    }
    public GameObject Get(string Typeof)
    {
        if (dic.ContainsKey(Typeof))
        {
            foreach (var item in dic[Typeof])
            {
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
