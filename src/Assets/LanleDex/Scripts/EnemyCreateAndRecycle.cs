/*
 * Builds a name-to-prefab table for four enemy kinds at Start, then spawns pooled instances from
 * it. Each live instance is tracked in EnemyObj and parented under the pedal pool's object.
 * Instances go back to the pool in three ways: individually once they fall far enough below the
 * player, all those below the player at once, or all together after a one-second shrink animation.
 * Destroy empties the four named pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// Pairs an enemy name with its prefab for lookup by name.
/// </summary>
[System.Serializable]
public class EnemyType
{
    public string EnemyName;        //敌人名称
    public GameObject Enemy;        //敌人预置
}

public class EnemyCreateAndRecycle : F_Resource_Status
{
    #region 物件池引用
    [HideInInspector] public List<EnemyType> Enemy = new List<EnemyType>();
    [HideInInspector] public List<GameObject> EnemyObj = new List<GameObject>();
    #endregion
    void Start()
    {
        AddEnemy(ResourceName.Fly_Enemy);
        AddEnemy(ResourceName.Bird_Enemy);
        AddEnemy(ResourceName.UFO_Enemy);
        AddEnemy(ResourceName.Soul_Enemy);
    }

    void AddEnemy(ResourceName enemyName)
    {
        EnemyType et = new EnemyType();
        // The name comes from the enum's ToString, so the string lookups below must match the enum
        // member names exactly.
        et.EnemyName = enemyName.ToString();
        et.Enemy = StaticManager.Instance.ResourcesManager_Instance.GetResource(enemyName);
        Enemy.Add(et);
    }

    /// <summary>
    /// List.Find returns null when no name matches, and reading .Enemy on that null throws.
    /// </summary>
    public GameObject FindEnemy(string enemyName)
    {
        return Enemy.Find(delegate (EnemyType p)
        {
            return p.EnemyName == enemyName;
        }).Enemy;
    }

    /// <summary>
    /// Chooses the prefab by height: y ≤ 240 gives Fly, 240 &lt; y ≤ 840 gives Bird, and anything
    /// higher gives UFO. Example: y=500 spawns a Bird.
    /// </summary>
    public void RandomCreate(Vector3 pos)
    {
        GameObject enemyPrefab;
        if (pos.y <= 240)
        {
            enemyPrefab = FindEnemy("Fly_Enemy");
        }
        else if (pos.y <= 840)
        {
            enemyPrefab = FindEnemy("Bird_Enemy");
        }
        else
        {
            enemyPrefab = FindEnemy("UFO_Enemy");
        }

        Create(enemyPrefab, pos);

    }

    public override GameObject Create(GameObject obj, Vector3 pos)
    {
        // The pool is keyed by the prefab's name.
        GameObject createEnemyObj = StaticManager.Instance.GameObjectPool_Instance.Create(obj.name, obj, pos, obj.transform.rotation);
        createEnemyObj.transform.parent = StaticManager.Instance.PedalCreateAndRecycle_Instance.pool.transform;
        // Prevents a second entry if the pool hands back an object that is already tracked.
        if (!EnemyObj.Contains(createEnemyObj))
        {
            EnemyObj.Add(createEnemyObj);
        }
        return createEnemyObj;
    }

    public void CreateSoul(Vector3 pos)
    {
        Create(FindEnemy("Soul_Enemy"), pos);
    }

    /// <summary>
    /// Starts one shrink tween per frame, then waits one second for the last tween to finish. It
    /// then recycles everything and restores the scale to one so reused enemies appear at full
    /// size.
    /// </summary>
    public IEnumerator ClearEnemy()
    {
        if (EnemyObj.Count > 0)
        {
            for (int i = 0; i < EnemyObj.Count; i++)
            {
                yield return null;
                GameObject obj = EnemyObj[i];
                obj.transform.DOScale(Vector3.zero, 1f);

            }
            yield return new WaitForSeconds(1f);

            for (int i = 0; i < EnemyObj.Count; i++)
            {
                StaticManager.Instance.GameObjectPool_Instance.recycle(EnemyObj[i]);
                EnemyObj[i].transform.localScale = Vector3.one;
            }
            EnemyObj.Clear();
        }
    }

    #region override function
    public override void Recycle()
    {
        for (int i = 0; i < EnemyObj.Count; i++)
        {
            // Recycles enemies more than three pedal intervals below the player. Example: interval
            // 300 and player y 2000 means an enemy at y 1000 goes, because 1000 + 900 < 2000.
            if (EnemyObj[i].transform.position.y + StaticManager.Instance.PedalCreateAndRecycle_Instance.PedalIntervalHeight * 3 < StaticManager.Instance.PlayerSystem.transform.position.y)
            {
                Recycle(EnemyObj[i]);
                // Recycle removes the item from EnemyObj, shifting the next one into index i, so i
                // is stepped back to check it.
                i--;
            }
        }
    }

    public override void Recycle(GameObject recycleObj)
    {
        EnemyObj.Remove(recycleObj);
        StaticManager.Instance.GameObjectPool_Instance.recycle(recycleObj);
        recycleObj.transform.localScale = Vector3.one;

    }

    /// <summary>
    /// Returns every tracked enemy that is lower than the player to the pool.
    /// </summary>
    public void RecycleDown()
    {
        for (int i = 0; i < EnemyObj.Count; i++)
        {
            if (EnemyObj[i].transform.position.y < StaticManager.Instance.PlayerSystem.transform.position.y)
            {
                Recycle(EnemyObj[i]);
                i--;
            }
        }
    }

    /// <summary>
    /// Clears the four enemy pools by name, each in its own coroutine.
    /// </summary>
    public override void Destroy()
    {
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Fly_Enemy"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Bird_Enemy"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("UFO_Enemy"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Soul_Enemy"));
    }
    #endregion

}
