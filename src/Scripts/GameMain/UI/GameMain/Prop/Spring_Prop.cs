/*
 * Spring pad prop that is lowered slightly each time it is enabled. When triggered, SpringFunction
 * plays the jump animation and sound, grants spring use power, cancels the camera's height
 * bobbing, then shrinks the pad and returns it to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Spring_Prop : F_Prop_Status
{

    private Animator anim;

    private void Start()
    {
        anim = GetComponentInChildren<Animator>();

    }

    private void OnEnable()
    {
        // Runs 0.03 seconds after enabling, and lowers the pad another 0.5 units each time.
        Invoke("Move", 0.03f);


    }

    void Move()
    {
        transform.position += Vector3.down * 0.5f;
    }

    public override void SpecialFunction()
    {
        base.SpecialFunction();
        //设置跳板可被使用
        StaticManager.Instance.GameMainData_Instance.SetPropUsePower(PropType.Spring);
        
        //取消摄像机跳板过程中上下浮动设置
        StaticManager.Instance.CameraMove_Instance.CancleMixHeightMotoWard();
    }

    public IEnumerator SpringFunction()
    {
        anim.Play("Jump");
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.spring, false);
        SpecialFunction();

        transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
        {
            // Once the 0.5-second shrink ends, the pad is put back under the pedal pool and then
            // recycled.
            transform.parent = StaticManager.Instance.PedalCreateAndRecycle_Instance.pool.transform;
            StaticManager.Instance.GameObjectPool_Instance.recycle(gameObject);
        });

        yield return null;
    }
}
