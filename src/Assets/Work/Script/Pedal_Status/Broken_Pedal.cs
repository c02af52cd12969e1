/*
 * A pedal that jitters while active. Once its special function fires, it spawns a break effect,
 * shrinks over half a second and returns itself to the pool through the pedal manager.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
public class Broken_Pedal : F_Pedal_Status
{
    [HideInInspector]
    public GameObject BoomEfc;
    void Start()
    {
        PedalName = "Broken";
        BoomEfc = Resources.Load<GameObject>("Prefabs/Effects/BrokenEfc");
    }
    /// <summary>
    /// Rotate restarts each time the pooled object is enabled, because Unity stops a coroutine when
    /// its object is disabled.
    /// </summary>
    private void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Rotate());
    }
    public override void SpecialFunction()
    {
        base.SpecialFunction();
        StaticManager.Instance.GameObjectPool_Instance.Create(BoomEfc.name,BoomEfc, transform.position, Quaternion.identity).transform.parent= StaticManager.Instance.PedalCreateAndRecycle_Instance.pool.transform;
        StartCoroutine(BreakAndRecycle());
    }
    IEnumerator BreakAndRecycle()
    {
        transform.DOScale(Vector3.zero, .5f);
        yield return new WaitForSeconds(.5f);
        StaticManager.Instance.PedalCreateAndRecycle_Instance.Recycle(this.gameObject);
        // The scale is restored after pooling so the next reuse starts at full size.
        transform.localScale = new Vector3(1, 1, 0.3f);
    }
    IEnumerator Rotate()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(.1f, .5f));
            transform.rotation = Quaternion.Euler(Vector3.forward * Random.Range(0, 5));
            yield return new WaitForSeconds(Random.Range(.1f, .5f));
            transform.rotation = Quaternion.Euler(Vector3.back * Random.Range(0, 5));
        }
    }
}
