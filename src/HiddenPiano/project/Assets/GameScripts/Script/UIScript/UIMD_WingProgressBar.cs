/*
 * Drives a progress bar that fills in steps on each wing event and, when full, fires a wing effect
 * and resets. Each event starts a short fill burst and restarts a one-second hold; after the hold,
 * an update step drains the bar slowly every frame. A separate flag slides the panel in and starts
 * a 10-second countdown, and the panel hides again when time runs out or another state takes over.
 * The four update steps run each frame in the order they are added in Init.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

//燕子进度条
public class UIMD_WingProgressBar :UIBase{

	private Image WingBarFull;
	private RectTransform WingBarWing;
	private Vector2 WingBarWingPos;
	/// <summary>
	/// Seconds left before the bar starts draining; each wing event resets it to 1.
	/// </summary>
	private float NeedTimeSub;//续杯时间

	[HideInInspector]
	public bool IsOpenWingBarCountDown;
	[HideInInspector]
	public float TimeRemaining;
	[HideInInspector]
	public bool IsOpenWingFun;
	[HideInInspector]
	public bool IsInvokeWingBarFun;
	private Transform WingBarTimeTrans;
	private RectTransform WingUIMoveTrans;
	private Tweener WingUIHideTw;
	private Vector2 tmpV2_1;
	private Vector2 tmpV2_2;
	/// <summary>
	/// Counts completed fills that fired a wing effect.
	/// </summary>
	public int WingUserNumber=0;

	public override void Init(int UpdateFrame = 1,bool IsRunning = true){
		base.Init(UpdateFrame,IsRunning);
		WingBarFull = my_Transform.FindChild("WingBar/WingBarBottom/WingBarFull").GetComponent<Image>();
		WingBarWing = my_Transform.FindChild("WingBar/Wing").GetComponent<RectTransform>();
		WingBarTimeTrans = my_Transform.FindChild("WingBar/WingBarTime");
		WingUIMoveTrans= my_Transform.FindChild("WingBar").GetComponent<RectTransform>();

		WingBarWingPos = WingBarWing.anchoredPosition;
		NeedTimeSub  =1;//续杯时间

		// Bursts only add fill while the countdown is open; the drain delay is reset either way.
		StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.WingBar,o=>{
			NeedTimeSub = 1;
			if(IsOpenWingBarCountDown)
			{
		StartCoroutine(WingBarCore());
			}
		});
		UpdateFunction +=WingBarUIShow;
		UpdateFunction +=SetWingBarCountDown;
		UpdateFunction +=SetTimeRemaining;

		UpdateFunction +=WingScheduleDegression;

	}

	//开启进度条计算
	IEnumerator WingBarCore(){
		// At most 10 steps 0.03 s apart; with a fixed step of 0.02 that adds 0.2 fill and moves
		// the wing 136 px, so five uninterrupted bursts fill the bar.
		int i=0;
		while(i<10)
		{
						WingBarFull.fillAmount+=Time.fixedDeltaTime*1f;//1秒左右走完10个单位

						// Moves the wing 680 px per whole unit of fill, the same ratio the drain
						// uses, so the wing tracks the fill edge.
						tmpV2_1.x = 680f*Time.fixedDeltaTime;
						WingBarWing.anchoredPosition+=tmpV2_1;

						if(WingBarFull.fillAmount >= 1)
						{
							// When injured the bar stops full without firing or resetting.
							if(!StaticManager.Instance.Player_Status_Instance.IsBeInJured){
								WingUserNumber ++;
							//开启新一类丝带效果 效果完毕后进度条复原并执行复原动画
								StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.Wing,null);
								DOTween.To(()=>WingBarFull.fillAmount,p=>WingBarFull.fillAmount=p,0,1f);
								DOTween.To(()=>WingBarWing.anchoredPosition,p=>WingBarWing.anchoredPosition=p,WingBarWingPos,1f);
							}
							break;
						}
						yield return new WaitForSeconds(0.03f);
			i++;
		}
	}

	//个别状态且剩余大于0时打开UI
	public void WingBarUIShow(){
		if(IsInvokeWingBarFun)
		{
			// Kills a pending hide so its completion cannot deactivate the panel just shown again.
			if(WingUIHideTw!=null)
			{
				WingUIHideTw.Kill(false);
			}
			IsInvokeWingBarFun=false;
			my_GameObject.SetActive(true);
			StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.WingCountDown,WingBarTimeTrans,9,0);
			DOTween.To(()=>WingUIMoveTrans.anchoredPosition,p=>WingUIMoveTrans.anchoredPosition=p,Vector2.zero,0.5f).SetEase(Ease.OutBounce).OnComplete(()=>{
				// The countdown starts only after the 0.5 s slide-in ends.
				TimeRemaining = 10;
				IsOpenWingBarCountDown = true;
			});
		}
		
		if(IsOpenWingBarCountDown)
		{
			// Any of these ends the countdown: injury, an active wing effect, a running rocket or
			// time up; the bar resets and the panel slides up 250 px and deactivates.
			if(StaticManager.Instance.Player_Status_Instance.IsBeInJured||IsOpenWingFun||StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime>0||TimeRemaining<=0)
			{
				IsOpenWingBarCountDown = false;
				DOTween.To(()=>WingBarFull.fillAmount,p=>WingBarFull.fillAmount=p,0,0.5f);
				DOTween.To(()=>WingBarWing.anchoredPosition,p=>WingBarWing.anchoredPosition=p,WingBarWingPos,0.5f);
				WingUIHideTw=DOTween.To(()=>WingUIMoveTrans.anchoredPosition,p=>WingUIMoveTrans.anchoredPosition=p,Vector2.up*250,0.5f).OnComplete(()=>{
					my_GameObject.SetActive(false);
				});
			}
		}
	}

	//10秒倒数计时
	private void SetWingBarCountDown()
	{
		if(IsOpenWingBarCountDown){
		// Caps the shown digit at 9 and truncates: 10 shows 9, 3.7 shows 3.
		StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.WingCountDown,WingBarTimeTrans,(int)(TimeRemaining>9?9:TimeRemaining),0);
		}
	}
	
	//10秒倒数计时时间减少
	private void SetTimeRemaining()
	{
		if(IsOpenWingBarCountDown){
			if(TimeRemaining > 0)
			{
				// This can step below zero for one frame; the next frame clamps it to 0, and the
				// hide check already treats it as finished.
				TimeRemaining -= Time.deltaTime;
			}
		else{
				TimeRemaining = 0;
			}
		}
	}
	
	//进度条续杯
	public void WingScheduleDegression()
	{
		if(NeedTimeSub > 0)
		{
			NeedTimeSub -= Time.deltaTime;
		}
	if(NeedTimeSub <=0 && WingBarFull.fillAmount>0)
	{
		// Five steps of fixedDeltaTime/20 drain a quarter of the fixed step per frame, e.g. 0.005
		// at 0.02, and stop at zero.
		for(int i=0;i<5;i++)
		{
			WingBarFull.fillAmount -= Time.fixedDeltaTime/20;//续杯速度
			
			tmpV2_2.x = 680f*Time.fixedDeltaTime/20;
			// The wing moves back only while right of its rest x.
			if(WingBarWing.anchoredPosition.x>WingBarWingPos.x)
			WingBarWing.anchoredPosition-=tmpV2_2;
		}
	}
	}
}
