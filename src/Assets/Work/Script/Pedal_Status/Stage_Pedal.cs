/*
 * This stage pedal starts faded out and, the first time the player rises above it, fades back in,
 * records a new best height stage, spawns two souls and plays a three-second happy animation and
 * face. Boolean flags make each of these one-shot, and OnEnable re-arms them, so a re-enabled
 * pedal triggers again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Stage_Pedal : F_Pedal_Status
{
    public bool IsAddStagePedalHeight;
    public bool IsSetAlpha;
    public bool IsCreateSoul;
    public bool IsPlayHappyAnimation;
    public void OnEnable()
    {
        base.OnEnable();
        IsSetAlpha = true;
        IsCreateSoul = true;
        IsAddStagePedalHeight = true;
        // Starts a half-second linear fade to fully transparent, hiding the pedal until the player
        // passes it.
        SetColorAlpha(0);
    }
    void SetColorAlpha(float alpha)
    {
        for (var i = 0; i < transform.childCount; i++)
        {
            var childTran = transform.GetChild(i).gameObject;
            // Only the first active child is faded; the break stops the loop after it.
            if (childTran.activeSelf)
            {
                DOTween.To(() => childTran.GetComponent<Renderer>().material.color,
                    (p) => childTran.GetComponent<Renderer>().material.color = p,
                    new Color(childTran.GetComponent<Renderer>().material.color.r,
                        childTran.GetComponent<Renderer>().material.color.g,
                        childTran.GetComponent<Renderer>().material.color.b,
                        alpha), .5f).SetEase(Ease.Linear);
                break;
            }
        }
    }

    private void Update()
    {
        if (StaticManager.Instance.PlayerSystem.transform.position.y > transform.position.y)
        {
            if (IsSetAlpha)
            {
                SetColorAlpha(1);
                IsSetAlpha = false;
            }

            // SpecialFunction clears this flag itself, so the stage is recorded only once.
            if (IsAddStagePedalHeight)
            {
                SpecialFunction();
            }

            if (IsCreateSoul)
            {
                // Souls appear at x = -14 and x = 14, three units above the pedal.
                StaticManager.Instance.EnemyCreateAndRecycle_Instance.CreateSoul(new Vector3(-14, transform.position.y + 3, 1));
                StaticManager.Instance.EnemyCreateAndRecycle_Instance.CreateSoul(new Vector3(14, transform.position.y + 3, 1));
                IsCreateSoul = false;
            }
        }

        // PlayAnim runs every frame while this is true, which is for three seconds after the
        // trigger.
        if (IsPlayHappyAnimation)
        {
            StaticManager.Instance.PlayerSystem.anim.PlayAnim("Happy");
        }

    }
    public override void SpecialFunction()
    {
        base.SpecialFunction();
        if (IsAddStagePedalHeight)
        {
            IsAddStagePedalHeight = false;
            StaticManager.Instance.GameMainData_Instance.SetCurrentBestHeightStage();
            StartCoroutine(PlayHappyAnim());
            StartCoroutine(SetHappyFace());
            StaticManager.Instance.EnemyCreateAndRecycle_Instance.RecycleDown();
            // Resets the tread counter for the new stage.
            StaticManager.Instance.PedalCreateAndRecycle_Instance.CurrentAlreadyTreadPedalNumber = 0;
        }
    }

    public IEnumerator SetHappyFace()
    {
        StaticManager.Instance.Player_Status_Instance.SetFace("Happy");
        yield return new WaitForSeconds(3);
        // Reverts to Idle only if the face is still Happy, so a face set during the wait is kept.
        if (StaticManager.Instance.Player_Status_Instance.NeedSetFaceObj.GetComponent<Renderer>().material.mainTexture.Equals(StaticManager.Instance.Player_Status_Instance.faces.Find(p => p.FaceName == "Happy").face))
        {
            StaticManager.Instance.Player_Status_Instance.SetFace("Idle");
        }


    }
    private IEnumerator PlayHappyAnim()
    {
        IsPlayHappyAnimation = true;
        yield return new WaitForSeconds(3f);
        IsPlayHappyAnimation = false;
    }
}
