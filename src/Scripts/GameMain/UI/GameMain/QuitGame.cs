/*
 * Turns a held quit gesture into a quit with a visible countdown. A bool arrives through the
 * QuitGame event. True signals first build up a 0.5 s delay, then slide a panel in, then fill
 * QuitGameBar until QuitGameNeedTime is reached, when the screen fades to black and the app exits.
 * Update drains the bar and slides the panel out once true signals stop for 0.2 s. All timing uses
 * unscaled time and timeScale-independent tweens, so it works while the game is paused.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{
    /// <summary>
    /// When false, the panel never opens, so IsBeginInvokeQuitGameEvent stays false and the bar
    /// never fills.
    /// </summary>
    public bool IsOpenCheck = false;
    public RectTransform my_RectTransform;
    public Image QuitGameBar;
    public Image QuitGameTransitionBlack;
    public float QuitGameNeedTime;
    private float QuitGameCurrentTime;
    private DG.Tweening.Tweener my_DT;
    private float IdleExitCancleTime = 0.2f;
    private float CurrentIdleExitCancleTime;

    private float currentDelayTime;
    private float delayTime = 0.5f;

    private bool current45MgrOpenStage = false;
    /// <summary>
    /// Set only when the slide-in tween completes; the bar fills only after that.
    /// </summary>
    private bool IsBeginInvokeQuitGameEvent = false;
    private bool currentContor45DelayStage = false;
    /// <summary>
    /// Counts false signals; once it reaches five while the panel is closed, Update resets the
    /// delay.
    /// </summary>
    private int currentQuitGameLostNumber;

    private Action GameSceneCallBack;

    private IEnumerator Start()
    {
        GameSceneCallBack = () =>
        {
            // Restores normal time before exiting, since the quit can happen while the game is
            // paused.
            Time.timeScale = 1;

            if (Orbbec.OrbbecManager.Instance != null)
            {
                Orbbec.OrbbecManager.Instance.DoDestroy();
                Orbbec.OrbbecManager.DoExit();
            }
            else
            {
                Application.Quit();
            }
        };

        while (StaticManager.Instance.EventManager_Instance == null) yield return null;

        // Checks once a second and adds the listener again whenever GetEvent reports none.
        while (true)
        {
            if(StaticManager.Instance.EventManager_Instance.GetEvent(EventEnum.QuitGame) == null)
            StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.QuitGame, QuitGame45Event);

            yield return new WaitForSeconds(1);
        }
    }

    private void Update()
    {
        if (current45MgrOpenStage)
        {
            CurrentIdleExitCancleTime += Time.unscaledDeltaTime;

            // Each true signal resets CurrentIdleExitCancleTime, so draining starts only after 0.2
            // s without one; the bar then empties at one second per second, e.g. 1.5 s of fill
            // takes 1.5 s.
            if (CurrentIdleExitCancleTime >= IdleExitCancleTime)
            {
                QuitGameCurrentTime -= Time.unscaledDeltaTime;
                QuitGameBar.fillAmount = QuitGameCurrentTime / QuitGameNeedTime;

                if (QuitGameCurrentTime <= 0)
                {
                    QuitGameCurrentTime = 0;
                    currentDelayTime = 0f;
                    currentContor45DelayStage = false;
                    IsBeginInvokeQuitGameEvent = false;
                    Close45Mgr();
                }
            }
        }
        else
        {
            // Up to four false signals keep the delay progress; the fifth, seen here while the
            // panel is closed, clears it.
            if (currentQuitGameLostNumber >= 5)
            {
                currentQuitGameLostNumber = 0;
                currentDelayTime = 0;
            }
        }
    }

    private void QuitGame45Event(object p = null)
    {
        if(StaticManager.CurrentGame == CurrentGameInterface.TheEnd)
        {
            return;

        }

        if (StaticManager.CurrentGame == CurrentGameInterface.None ||
            StaticManager.CurrentGame == CurrentGameInterface.CGIdleScene ||
            StaticManager.CurrentGame == CurrentGameInterface.CGIdleIngMainGameScene ||
            StaticManager.Instance.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.NewbieGuide
            ) return;

        // The payload must be a boxed bool; true means the gesture is held on this frame.
        if ((bool)p)
        {
            // Each signal adds one frame's time, e.g. at 60 fps about 30 signals reach the 0.5 s
            // delay.
            currentDelayTime += Time.unscaledDeltaTime;
            CurrentIdleExitCancleTime = 0;

            if (currentDelayTime >= delayTime)
            {
                Open45Mgr();

                if (!IsBeginInvokeQuitGameEvent) return;

                QuitGameCurrentTime += Time.unscaledDeltaTime;
                QuitGameBar.fillAmount = QuitGameCurrentTime / QuitGameNeedTime;

                if (QuitGameCurrentTime >= QuitGameNeedTime)
                {
                    // Once full, the bar tweens back to zero over 0.5 s and closes the panel,
                    // while the black overlay fades in over 1 s and then runs the exit callback.
                    DG.Tweening.DOTween.To(() => QuitGameCurrentTime, x => QuitGameCurrentTime = x, 0, 0.5f)
                        .OnUpdate(() =>
                        {
                            QuitGameBar.fillAmount = QuitGameCurrentTime / QuitGameNeedTime;
                        }).OnComplete(() =>
                        {
                            Close45Mgr();
                        }).SetUpdate(true);

                    QuitGameTransitionBlack.DOFade(1.0f, 1.0f)
                        .OnStart(() =>
                        {
                            QuitGameTransitionBlack.gameObject.SetActive(true);
                        })
                        .OnComplete(() => 
                        {
                            if(GameSceneCallBack != null)
                            GameSceneCallBack();
                        }).SetUpdate(true);
                }
            }
        }
        else
        {
            currentQuitGameLostNumber += 1;
        }

    }

    private void Open45Mgr()
    {
        if (!IsOpenCheck) return;
        if (current45MgrOpenStage) return;

        current45MgrOpenStage = true;

        // Kills a running slide without completing it, so opposite slides never overlap; a
        // slide-in cut short this way never sets IsBeginInvokeQuitGameEvent.
        DG.Tweening.TweenExtensions.Kill(my_DT, false);
        my_DT = my_RectTransform.DOAnchorPosX(-200.0f, 0.5f).SetEase(DG.Tweening.Ease.OutBack)
            .OnComplete(() =>
            {
                IsBeginInvokeQuitGameEvent = true;
            }).SetUpdate(true);
    }

    private void Close45Mgr()
    {
        if (!IsOpenCheck) return;
        if (!current45MgrOpenStage) return;
        current45MgrOpenStage = false;

        DG.Tweening.TweenExtensions.Kill(my_DT, false);
        my_DT = my_RectTransform.DOAnchorPosX(200.0f, 0.5f).SetEase(DG.Tweening.Ease.OutBack).SetUpdate(true);
    }
}
