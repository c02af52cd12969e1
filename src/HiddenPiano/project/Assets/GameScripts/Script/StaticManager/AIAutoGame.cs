/*
 * While the idle screen has no scan in progress, counts idle time and loads the CG scene once
 * IdleTime is reached. In that scene, once the config has loaded, it builds the pedals and
 * switches the UI to the AI stage. After that, each time IsGetPos is set on landing, it steers the
 * jelly towards the nearest pedal above.
 */
using UnityEngine;

//AI自动游戏：待机界面无人扫描时进入CG，CG结束后果冻自己跳
public class AIAutoGame : MonoBehaviour {

	public float IdleTime;//待机多久进入CG
	[HideInInspector]
	public bool IsGetPos;//果冻落地
	[HideInInspector]
	public int CurrentPlayerHeight;//落地处的高度
	private float CurTime;
	private bool IsStartAI;

	void Update () {
		if(StaticManager.CurrentGame==CurrentGameInterface.MainIdleScene){
			if(StaticManager.Instance.UIManager_Instance._UIMD_UserDistinguish.IsGoOnGame){
				return;//扫描中
			}
			CurTime+=Time.deltaTime;
			// The counter resets before the scene load, and CurrentCGLoopNum counts how many times
			// the CG scene has been entered.
			if(CurTime>=IdleTime){
				CurTime=0;
				StaticManager.CurrentGame=CurrentGameInterface.CGIdleScene;
				StaticManager.CurrentCGLoopNum++;
				Application.LoadLevel("CG");
			}
		}
		else if(StaticManager.CurrentGame==CurrentGameInterface.CGIdleScene){
			if(!IsStartAI){
				// Pedal setup waits for the config to finish loading. IsStartAI makes the setup
				// run only once.
				if(!StaticManager.Instance.ReadTxTConfig_Instance.IsLoadOK){
					return;
				}
				IsStartAI=true;
				StaticManager.Instance.PedalCreateAndRecycle_Instance.SetMapBox();
				StartCoroutine(StaticManager.Instance.PedalCreateAndRecycle_Instance.InitPedal());
				StaticManager.Instance.UIManager_Instance.SetCurrentInterfaceStage(InterfaceStage.CGJellyAI);
			}
			if(IsGetPos){
				IsGetPos=false;
				SetNextPedalPosX();
			}
		}
	}

	//落地后朝上方最近的踏板移动
	void SetNextPedalPosX(){
		Vector3 player = StaticManager.Instance.PlayerSystem.transform.position;
		GameObject next = null;
		foreach(GameObject pedal in StaticManager.Instance.PedalCreateAndRecycle_Instance.PedalObj){
			Vector3 pos = pedal.transform.position;
			// A pedal must be active and more than 0.5 above the landing height, so the pedal just
			// landed on is skipped.
			if(!pedal.activeSelf||pos.y<=CurrentPlayerHeight+0.5f){
				continue;
			}
			// Prefers a pedal that is clearly lower than the current choice. Among pedals within
			// 0.5 of its height, the one closest in x wins. For example, with the player at x 0, a
			// pedal at y 8, x 3 is replaced by one at y 8.3, x -1, while one at y 12 is ignored.
			if(next==null||pos.y<next.transform.position.y-0.5f||
			   pos.y<next.transform.position.y+0.5f&&Mathf.Abs(pos.x-player.x)<Mathf.Abs(next.transform.position.x-player.x)){
				next = pedal;
			}
		}
		// With no pedal above, PlayerPosX stays unchanged.
		if(next!=null){
			StaticManager.Instance.Player_Controller_Instance.PlayerPosX = next.transform.position.x;
		}
	}

	public void ReStartCurTime(){
		CurTime=0;
	}
}
