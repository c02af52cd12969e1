/*
 * On start, animates the loss of one health icon: the first active child under TrueColorHealth is
 * bounced to a fixed anchor, enlarged sixfold and blinked twice if the player still has health,
 * then faded out and deactivated. Init must run before StartInvokeing, because it finds the parent
 * and adds the coroutine to the start delegate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIMD_Health : UIBase
{
    GameObject HealthParent;

    public override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);
        this.HealthParent = this.my_Transform.FindChild("TrueColorHealth").gameObject;
          StartFunction += () => {

              StartCoroutine(SetCurrentUIHealthShow());
          };
    }

    public IEnumerator SetCurrentUIHealthShow()
    {
        GameObject temp = null;
        // Only the first active child is handled, and the break ends the loop after it, so one
        // call removes one icon.
        for (int i = 0; i < HealthParent.transform.childCount; i++)
        {
            temp = HealthParent.transform.GetChild(i).gameObject;
            if (temp.activeSelf)
            {
                // At zero health the grow-and-blink step is skipped and the icon only fades out.
                if (StaticManager.Instance.Player_Status_Instance.status.CurrentHealth > 0)
                {
                    RectTransform rect = temp.GetComponent<RectTransform>();
                    DOTween.To(() => { return rect.anchoredPosition; }, p => { rect.anchoredPosition = p; }, new Vector2(-280, -130), 1).SetEase(Ease.OutBounce);
                    // The target is taken once from the starting size, so a 20x20 icon grows to
                    // 120x120 over 1 s.
                    DOTween.To(() => { return rect.sizeDelta; }, p => { rect.sizeDelta = p; }, rect.sizeDelta * 6, 1);
                    yield return new WaitForSeconds(1f);
                    temp.GetComponent<Image>().CrossFadeAlpha(0.2f, 1, true);
                    yield return new WaitForSeconds(0.5f);
                    temp.GetComponent<Image>().CrossFadeAlpha(1, 1, true);
                    yield return new WaitForSeconds(0.5f);
                    temp.GetComponent<Image>().CrossFadeAlpha(0.2f, 1, true);
                    yield return new WaitForSeconds(0.5f);
                    temp.GetComponent<Image>().CrossFadeAlpha(1, 1, true);
                    yield return new WaitForSeconds(0.5f);
                }
                temp.GetComponent<Image>().CrossFadeAlpha(0, 1, true);
                yield return new WaitForSeconds(1f);
                temp.SetActive(false);
                break;
            }
        }
    }
}
