/*
 * Keeps the prop prefabs and the live prop instances, spawning props through the shared object
 * pool and handing them back to it. Start loads seven prefabs into Prop, and Create looks one up
 * by name and tracks the spawned copy in PropObj. Recycle() returns props that have dropped three
 * pedal intervals below the player. ClearProp returns every tracked prop, and Destroy asks the
 * pool to clear its named prop pools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropCreateRecycle : F_Resource_Status {

    [HideInInspector]
    public List<GameObject> Prop = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> PropObj = new List<GameObject>();

    private void Start() {
        LoadProp();
    }

    private void LoadProp() {
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Rocket_Prop));
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Wing_Prop));
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Spring_Prop));
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.ProtectionCover_Prop));
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Magnet_Prop));
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Lollipop_Prop));
        Prop.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Sweet_Prop));
    }

    public override GameObject Create(string PropName, Vector3 pos) {
        GameObject tmpProp = Prop.Find(o => o.name == PropName);
        GameObject createPropObj = StaticManager.Instance.GameObjectPool_Instance.Create(tmpProp.name, tmpProp, pos, tmpProp.transform.rotation);
        // Scale is forced to one on every spawn, whatever scale the pooled object held before.
        createPropObj.transform.localScale = Vector3.one;
        if (!PropObj.Contains(createPropObj)) {
            PropObj.Add(createPropObj);
        }
        return createPropObj;
    }

    public IEnumerator ClearProp() {
        if (PropObj.Count > 0) {
            // Walks backwards because Recycle(GameObject) removes the entry from PropObj during
            // the loop.
            for (int i = PropObj.Count - 1; i >= 0; i--) {
                Recycle(PropObj[i]);
            }
            PropObj.Clear();
        }
        yield return null;
    }

    public override void Recycle() {
        for (int i = PropObj.Count - 1; i >= 0; i--) {
            // Example: with an interval height of 2, a prop at y 10 is recycled once the player
            // reaches y 16 or higher.
            if (PropObj[i].transform.position.y + StaticManager.Instance.PedalCreateAndRecycle_Instance.PedalIntervalHeight * 3 <= StaticManager.Instance.PlayerSystem.transform.position.y) {
                Recycle(PropObj[i]);
            }
        }
    }

    public override void Recycle(GameObject recycleObj) {
        // Reparents under the pedal pool's object before handing the prop back to the pool.
        recycleObj.transform.parent = StaticManager.Instance.PedalCreateAndRecycle_Instance.pool.transform;
        StaticManager.Instance.GameObjectPool_Instance.recycle(recycleObj);
        PropObj.Remove(recycleObj);
    }

    public override void Destroy() {
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Rocket_Prop"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Spring_Prop"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Wing_Prop"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Sweet_Prop"));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("ProtectionCover_Prop"));
    }
}
