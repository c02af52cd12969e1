/*
 * Runs a hold-to-skip control during the newbie guide. Each UserExit event carries a bool: true
 * fills a radial image and false drains it, at a rate set by UserExitNeedTime and measured in
 * unscaled time. When the fill reaches 1, it sets IsIRQ on the user-distinguish module, sets
 * IsHelpingJumpLoading and starts the loading module. Starting the module activates the object and
 * runs a coroutine that pulses the control's alpha for as long as it runs. PlayAnimation and
 * UserExitUIMove are separate public triggers for the animator and for sliding the control away.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UIMD_NewbieGuide : UIBase
{
    private float UserExitNeedTime;
    private UnityEngine.UI.Image UserExitUI;
    private UnityEngine.UI.Image UserExitDepthRect;
 
    [HideInInspector]
    public bool IsOpenUserExit;
    [HideInInspector]
    public bool IsHelpingJumpLoading;

    private Animator my_Animator;
    public  override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);

        // Seconds of holding needed to go from empty to full. If the event fired once per frame at
        // 60 fps, each call would add about 1/120, so roughly 120 true calls would fill the bar.
        UserExitNeedTime = 2;
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.UserExit, HelpJumpLoading);
        UserExitUI                   = transform.FindChild("JumpOut/JumpOut").GetComponent<UnityEngine.UI.Image>();
        UserExitDepthRect            = UserExitUI.transform.FindChild("depth").GetComponent<UnityEngine.UI.Image>();
        my_Animator = my_Transform.GetComponent<Animator>();
        StartFunction += () =>
        {
            my_GameObject.SetActive(true);
            StartCoroutine(UserExitUIAlphaShow());      
        };
    }

    void HelpJumpLoading(object o = null)
    {
        // Ignored outside the NewbieGuide stage, and also once the skip has fired, so loading is
        // not started again while the flag stays set.
        if (StaticManager.Instance.UIManager_Instance.CurrentInterfaceStage != InterfaceStage.NewbieGuide||IsHelpingJumpLoading) return;
        // The payload must be a boxed bool, because the cast throws on null or on any other type.
        if ((bool)o)
        {

            // Unscaled time lets the bar keep filling even when Time.timeScale is 0.
            UserExitDepthRect.fillAmount += Time.unscaledDeltaTime / UserExitNeedTime;
            if (UserExitDepthRect.fillAmount >= 1)
            {
                StaticManager.Instance.UIManager_Instance._UIMD_UserDistinguish.IsIRQ = true;
                IsHelpingJumpLoading = true;
                StaticManager.Instance.UIManager_Instance._UIMD_Loading.StartInvokeing();
            }
        }
        else
        {
            if (UserExitDepthRect.fillAmount > 0)
            {
                UserExitDepthRect.fillAmount -= Time.unscaledDeltaTime / UserExitNeedTime;
            }
        }
    }
    public void PlayAnimation()
    {
        my_Animator.SetBool("NewbieGuide", true);
    }

    public void UserExitUIMove()
    {
        RectTransform rectUserExit = UserExitUI.transform.parent.GetComponent<RectTransform>();
        // Slides the control's parent to anchored position (-800, 0) over one second with a bounce
        // ease.
        DG.Tweening.DOTween.To(() => rectUserExit.anchoredPosition, (p) => rectUserExit.anchoredPosition = p, new Vector2(-800,0), 1).SetEase(DG.Tweening.Ease.OutBounce);
    }

    public IEnumerator UserExitUIAlphaShow()
    {
       
        // The loop has no exit, so it ends only when the coroutine is stopped or its object is
        // disabled.
        while (true)
        {

            // Fades to alpha 0.3 over 0.4 s, then back to 1 over 0.4 s. The 0.8 s wait equals both
            // halves together, so each pulse begins as the previous one ends.
            DG.Tweening.DOTween.To(() => UserExitUI.color, (p) => UserExitUI.color = p, new Color(1, 1,1, 0.3f), 0.4f).OnComplete(() =>
            {
                DG.Tweening.DOTween.To(() => UserExitUI.color, (p) => UserExitUI.color = p, new Color(1, 1, 1, 1), 0.4f);
            });

           yield return new WaitForSeconds(0.8f);
        }
        
    }

}
