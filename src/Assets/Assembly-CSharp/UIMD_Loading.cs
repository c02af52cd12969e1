/*
 * Moves the game from the newbie guide into play. Init hooks a start handler that fades to black,
 * hides the guide, shows this object and starts GoOnLoading. GoOnLoading sets the Loading stage,
 * animates the loading dots, plays the background show, then fades again, enables NeedOpenObj,
 * moves the camera and sets the GameScene stage. CountDown then waits on the prelude sound, starts
 * the music, plays the imc images one after another and sets IsStartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIMD_Loading : UIBase {
    public List<Image> imc;

	public List<GameObject> NeedOpenObj;
	public override void Init(int UpdateFrame = 1, bool IsRunning = true)
	{
		base.Init(UpdateFrame, IsRunning);
        // Each Init call adds another handler to StartFunction, so calling Init twice makes one
        // start trigger run the sequence twice.
        StartFunction += () => {
            StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(
                1,
                1.5f,
                () =>
                {
               StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.gameObject.SetActive(false);

                    my_GameObject.SetActive(true);
                    StartCoroutine(GoOnLoading());
                });
        };
	}

	public IEnumerator GoOnLoading()
	{
        if(CheckSingleSkeletonMaster.Instance != null)
        CheckSingleSkeletonMaster.Instance.IsCheckUserExit = false;
        StaticManager.Instance.UIManager_Instance.SetCurrentInterfaceStage(InterfaceStage.Loading);
        StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(0, 1);
        // The coroutine is started by its name so that StopCoroutine("LoadLoading") further down
        // can stop it.
        StartCoroutine("LoadLoading");
        if (CheckSingleSkeletonMaster.Instance != null)
            CheckSingleSkeletonMaster.Instance.IsCheckUserQuit = true;
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(this.GetComponent<LoadingBGShow>().LoadingBGShowIE());
        yield return new WaitForSeconds(0.75f);

        StaticManager.Instance.UIManager_Instance._UIMD_OrbbecDepthMap.IsMainGameDepthMapOpen = true;
        StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod
        (1, 1f, () =>
       {
           // Scaling to zero hides this panel while the game objects are switched on under the
           // black cover.
           my_Transform.localScale = Vector3.zero;
          for (int i = 0; i < NeedOpenObj.Count; i++)
           {
                
                NeedOpenObj[i].gameObject.SetActive(true);
            }
        });

		yield return new WaitForSeconds(1.0f);
        StopCoroutine("LoadLoading");
		StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(0, 1f, () =>
		{
			StaticManager.Instance.UIManager_Instance.Blacking.transform.localScale= Vector3.zero;
        });
        StaticManager.Instance.SoundManager_Instance.StopSound(SoundName.NewbieGuideBG, 1f);
        FindObjectOfType<CameraMove>().MoveCamera();        
		yield return new WaitForSeconds(1.0f);
        StaticManager.Instance.UIManager_Instance.SetCurrentInterfaceStage(InterfaceStage.GameScene);
        StartCoroutine(CountDown());
	}

	public IEnumerator LoadLoading()
	{

		GameObject load2 =my_Transform.FindChild("Loading/.2").gameObject ;
		GameObject load3 =my_Transform.FindChild("Loading/.3").gameObject;
		// n steps through three states every 0.5 seconds: 1 shows ".2", 2 shows ".3", and 3 hides
		// both and goes back to 1.
		int n = 1;
		while (true)
		{
			if (n < 3)
			{
				if (n == 1)
				{
					load2.SetActive(true);
				}
				else if (n == 2)
				{
					load3.SetActive(true);
				}
				n++;
			}
			else
			{
				n = 1;
				load2.SetActive(false);
				load3.SetActive(false);
				if (StaticManager.Instance.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.GameScene)
				{
					break;
				}
				yield return null;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	private IEnumerator CountDown()
	{
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.GamePrelude, false);
        AudioSource sound = StaticManager.Instance.SoundManager_Instance.GetAppointAudioSource(SoundName.GamePrelude);
        // Polls the prelude's play position once per frame and goes on only after it passes 7.9
        // seconds.
        while (sound.time <=7.9f)
        {
            yield return null;
        }
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.background_1, false);
        StartCoroutine(StaticManager.Instance.PlayerSystem.PlayBackGroundMusic());
        // All images are hidden first, then each is shown in turn and shrinks to zero over its
        // one-second wait, so they appear one at a time.
        foreach (var item in imc)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in imc)
        {
            item.gameObject.SetActive(true);
            item.transform.DOScale(Vector3.zero, 1f);
            yield return new WaitForSeconds(1f);
        }

        StaticManager.Instance.GameMainData_Instance.IsStartGame = true;
    }
}
