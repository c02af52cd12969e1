/*
 * Reacts to the player losing tracking. A true UserLost event, outside None and CGIdleScene,
 * pauses the game with timeScale 0, shows the lost panel, opens the lost depth map and starts a
 * 60-second countdown coroutine. A false event before the countdown finishes stops the countdown
 * and fills a hands-up bar over one second. When that bar is full, the panel is hidden, the
 * counter is reset and timeScale returns to 1. If the countdown reaches zero instead, the screen
 * fades to black and Main_GameScene is loaded with CurrentGame set to TheEnd. Timing uses
 * realtimeSinceStartup and tweens use SetUpdate(true) so that they run while the game is paused.
 * _UIMD_OrbbecDepthMap must be assigned before any event arrives.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class UIMD_OrbbecUserLost : UIBase
{
    GameObject CharacterLost;        

    UnityEngine.UI.Image UserLostHandsUpDepth;

    RectTransform UserLostCountDownRect;
    /// <summary>
    /// Seconds left in the countdown. It starts at 60, and only the completed recovery tween resets
    /// it.
    /// </summary>
    float UserLostLoadingCGNeedTime;
    /// <summary>
    /// Real-time timestamp of the last countdown tick.
    /// </summary>
    float CurrentUserLostLoadingCGNeedTime;
    Transform LostTimeUI;
    Tweener UserLostCountDownTw;
    Tweener UserLostHandsUpTw;
    Tweener UserLostLoadingExit;
    /// <summary>
    /// Set when the countdown expires and never cleared in this class, so false events after that
    /// are ignored.
    /// </summary>
    bool UserLostIsSucceed;

    public UIMD_OrbbecDepthMap _UIMD_OrbbecDepthMap;
    CheckWaveArms _CheckWaveArms;
    /// <summary>
    /// Keeps repeated true events from restarting the pause and the countdown while the player is
    /// already lost.
    /// </summary>
    private bool IsPlayerLost=false;
    Coroutine UserLostTypefaceCoroutine;
    public override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);
        UserLostLoadingCGNeedTime = 60;
        CharacterLost = my_GameObject;
        LostTimeUI = CharacterLost.transform.FindChild("CountDown/CountDownTime");
      

        UserLostHandsUpDepth           = my_Transform.FindChild("userLostDepth/_userLostHandsUp").GetComponent<UnityEngine.UI.Image>();
        UserLostCountDownRect          = my_Transform.FindChild("CountDown/CountDownTime").GetComponent<RectTransform>();
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.UserLost,(o)=> 
        {
            // Events are ignored while no game runs or during the idle CG scene.
            if (StaticManager.CurrentGame == CurrentGameInterface.None || StaticManager.CurrentGame == CurrentGameInterface.CGIdleScene)
                return;

            bool b = (bool)o;

            if (b == true&&IsPlayerLost==false)
            {

                IsPlayerLost = true;
                StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.ScrrenDistance_Far, false);
                StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.ScreenDistance_Near, false);
                _UIMD_OrbbecDepthMap.IsLostGameDepthMapOpen = true;
                CharacterLost.SetActive(b);
                StartCoroutine(StaticManager.Instance.SoundManager_Instance.TimeStopStopSound());

                if (Application.platform == RuntimePlatform.Android)
                {

                   FindObjectOfType<CheckWaveArms>().SetUserIDDefault();
                }
                UserLostHandsUpDepth.fillAmount = 0;
                // Killing without completing skips the recovery OnComplete. If tracking is lost
                // again during the one-second fill, the game stays paused and the counter
                // continues from its current value instead of restarting at 60.
                UserLostHandsUpTw.Kill(false);

                // The game is frozen from here on, so every timer and tween below uses unscaled
                // time.
                Time.timeScale = 0;
                UserLostTypefaceCoroutine=  StartCoroutine(SetUserLostTypeface());
             
            }
            else if(b == false&&UserLostIsSucceed==false)
            {
                if (UserLostLoadingExit != null) UserLostLoadingExit.Kill();
                // Freezes the countdown ring where it stands instead of finishing its one-second
                // step.
                UserLostCountDownTw.Kill(false);
                StopCoroutine(UserLostTypefaceCoroutine);
                IsPlayerLost = false;
          
                // Fills the hands-up bar from its current value to 1 over one real second; only on
                // completion is the game resumed.
                UserLostHandsUpTw=DOTween.To(() => UserLostHandsUpDepth.fillAmount, (p) => UserLostHandsUpDepth.fillAmount = p, 1, 1).OnComplete(()=> 
                {
                    _UIMD_OrbbecDepthMap.IsLostGameDepthMapOpen = false;
                    CharacterLost.SetActive(b);
                    // Undoes the left shift applied to single-digit counts so that the next loss
                    // starts centred.
                    UserLostCountDownRect.anchoredPosition = Vector2.zero;
                    UserLostLoadingCGNeedTime = 60;
                    LostTimeUI.parent.GetComponent<UnityEngine.UI.Image>().fillAmount = 1;
                    StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.Star, LostTimeUI, (int)UserLostLoadingCGNeedTime, 0);

                    StaticManager.Instance.SoundManager_Instance.StopTimeStop();
                    StaticManager.Instance.SoundManager_Instance.StopTimeResume();
                    Time.timeScale = 1f;
                }).SetUpdate(true);
            }

        });
       
    }

    IEnumerator SetUserLostTypeface()
    {
        // Takes the current real time as the baseline, so the first tick comes about one second
        // after the loss.
        CurrentUserLostLoadingCGNeedTime = Time.realtimeSinceStartup;

        UnityEngine.UI.Image image = LostTimeUI.parent.GetComponent<UnityEngine.UI.Image>();
        while (true)
        {
            // Checked every frame and ticks at most once per real second. With the baseline at
            // 100.0, a frame at 101.02 drops the count from 60 to 59 and moves the baseline to
            // 101.02, so small delays add up.
            if (Time.realtimeSinceStartup > CurrentUserLostLoadingCGNeedTime+1)
            {
                CurrentUserLostLoadingCGNeedTime = Time.realtimeSinceStartup;
                UserLostLoadingCGNeedTime--;
                       
                  // Tweens the ring toward remaining/60 over one second; for example, 59 gives
                  // about 0.983.
                  UserLostCountDownTw=  DOTween.To(() => image.fillAmount, (p) => image.fillAmount = p, UserLostLoadingCGNeedTime / 60, 1).SetEase(Ease.Linear).SetUpdate(true);

                if (UserLostLoadingCGNeedTime>=0)
                {
                    StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.Star, LostTimeUI, (int)(UserLostLoadingCGNeedTime), 0);
                }
                // The float prints as two characters for 10 to 59. A single digit such as 9 prints
                // "9", so the number is shifted 30 units left.
                if (UserLostLoadingCGNeedTime.ToString().Length==2)
                {
                    UserLostCountDownRect.anchoredPosition = Vector2.zero;
                }
                else
                {
                    UserLostCountDownRect.anchoredPosition =new Vector2(-30,0);
                }
                if (UserLostLoadingCGNeedTime<=0)
                {

                    UserLostIsSucceed = true;                  
                    CharacterLost.SetActive(false);
                    StaticManager.Instance.SoundManager_Instance.DGStopAllSound(0.5f);

                    // Activates the Blacking image and fades it to opaque black over one real
                    // second, then unpauses and reloads the game scene.
                    UserLostLoadingExit = DOTween.To(() => StaticManager.Instance.UIManager_Instance.Blacking.color, (p) => StaticManager.Instance.UIManager_Instance.Blacking.color = p, new Color(0, 0, 0, 1), 1).SetEase(Ease.Linear).OnStart(() =>
                    {
                        StaticManager.Instance.UIManager_Instance.Blacking.gameObject.SetActive(true);
                    }).OnComplete(()=> 
                    {
                        Time.timeScale = 1f;
                        StaticManager.CurrentGame = CurrentGameInterface.TheEnd;
                      
                        Application.LoadLevel("Main_GameScene");
                    }).SetUpdate(true);
                                     
              

                }

            }
            yield return null;

           
        }
    }

}
