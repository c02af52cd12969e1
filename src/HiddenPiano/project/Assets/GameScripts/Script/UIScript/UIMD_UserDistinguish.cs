/*
 * Runs the player-scan panel that takes a detected user either from the idle home screen into the
 * newbie guide or from the CG idle screen into the main game scene. A user-detected event starts
 * one of two scan coroutines, each of which fills the scan ring over two seconds while a watcher
 * coroutine rolls everything back if the tracked user is lost. The CG path loads the main scene
 * after setting a static state, and AutoOpenGame in the next scene's start sees that state and
 * runs the newbie guide without a second scan. The newbie guide sequence then fades to black,
 * swaps the music, opens the guide UI and later starts the loading timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

//左侧用户识别走新手引导动画
public class UIMD_UserDistinguish :UIBase{

	public bool IsGoOnGame = false;
	public bool IsCGIngGoGame=false;
	public Renderer BlackIng3D;
	public GameObject dynamic3D;
	public bool IsIRQ = false;
	/// <summary>
	/// Prefab loaded once in Init and instantiated when the newbie guide sequence reaches the
	/// main-game stage.
	/// </summary>
	GameObject serverData=null;
	/// <summary>
	/// Only fill tween on userImage; each scan and each rollback kills or replaces it so two fills
	/// never drive the ring at once.
	/// </summary>
	private Tweener userImageTw;
	private Image userImage;
	/// <summary>
	/// Handle of the running scan sequence, so the lost-user watchers and the IsIRQ check can stop
	/// it.
	/// </summary>
	private Coroutine distinguishCoroutine;
	private Coroutine userLostCoroutine;
	
	public override void Init(int UpdateFrame = 1,bool IsRunning = true){
		base.Init(UpdateFrame,IsRunning);
		serverData= Resources.Load<GameObject>("ScenePrefabs/GameServerDate");//服务器数据加载
		userImage = my_Transform.FindChild("User/BeUser").GetComponent<Image>();
		// The two flags make each scan start only once per idle screen; only the matching
		// lost-user watcher clears them again.
		StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.UserDistinguish,o=>{
			if(StaticManager.IsUserEnterGame)//如果有玩家进入游戏
			{
				
				if(!IsGoOnGame && StaticManager.CurrentGame==CurrentGameInterface.MainIdleScene)//核心玩法首页玩家扫描
				{
					IsGoOnGame=true;
					//扫描区域加载动画
					//扫描区域完成后 扫描区域隐藏  玩家高亮
					//黑标转场动画
					distinguishCoroutine=StartCoroutine(UserDistinguishTransitionNewbieGuide());//新手引导
				}
				else if (!IsCGIngGoGame && StaticManager.CurrentGame==CurrentGameInterface.CGIdleScene)//CG首页扫描
				{
					IsCGIngGoGame=true;
					distinguishCoroutine=StartCoroutine(CGLoadingMainGame());
				}
			}
		});

		StartFunction += ()=>{
			StartCoroutine(OpenOrbbecLoading());
			// Pulses the indicator alpha between 0 and 1 forever, 1.5 s each way.
			StartCoroutine(ImageCrossFadeAlphaPingPong(transform.FindChild("UserIndicate").GetComponent<Image>(),1f));

			// Starts the guide at once only when the CG path has just loaded this scene.
			AutoOpenGame();//ai自动游戏
		};
		UpdateFunction +=()=>{
			// An external request to abort the current scan sequence; the flag is consumed on the
			// next update.
			if(IsIRQ){
				StopCoroutine(distinguishCoroutine);
				IsIRQ=false;
			}
		};

	}

	public IEnumerator UserDistinguishTransitionNewbieGuide()
	{
		//3d模型消失
		if (StaticManager.CurrentGame!=CurrentGameInterface.CGIdleIngMainGameScene)
		{
		userImageTw.Kill(false);

		// Fills from the current amount to 1 over 2 s; the 2.1 s wait below lets this finish and
		// close the depth map before the scene moves on.
		userImageTw=DOTween.To(()=>userImage.fillAmount,p=>userImage.fillAmount=p,1,2f).OnComplete(()=>{
			StaticManager.Instance.UIManager_Instance._UIMD_OrbbecDepthMap.IsCharacterDistinguishDepthMapOpen=false;
		});//播放扫描动画
		// Watches for user loss only during the scan window; a loss there kills this very
		// coroutine through distinguishCoroutine.
		userLostCoroutine=StartCoroutine(IdleMainUserLostEvent());
		StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.DepthFull,false);
		yield return new WaitForSeconds(2.1f);
			
			// Once the ring is full, losing the user no longer cancels the transition.
			StopCoroutine(userLostCoroutine);
		//黑标转场动画
		StartCoroutine(SetDynamic3DNoShow());
		StaticManager.Instance.UIManager_Instance.
		BlackTransitionalperiod(1,1.5f,()=>{
				StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.StartInvokeing();//显示新手引导
			});//黑屏转场动画
			StartCoroutine(StaticManager.Instance.SoundManager_Instance.StopAppointSoundAndPlaySound(SoundName.StandbyInterfaceBG,SoundName.NewbieGuideBG));//关闭待机界面背景的声音//播放新手引导背景的声音
			yield return new WaitForSeconds(1.5f);
			// Hidden by scale only after the 1.5 s fade to black has covered it.
			my_Transform.localScale=Vector3.zero;
		}
		else{
			my_Transform.localScale=Vector3.zero;
			StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.NewbieGuideBG,false);
			StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.StartInvokeing();
		}
		Instantiate(serverData);
		StaticManager.Instance.UIManager_Instance.SetUICameraRenderMode(RenderMode.ScreenSpaceOverlay);//切换UI摄像机模式 为盖住全屏
		//新的开始 UI摄像机模式盖住全屏后开始
		StaticManager.Instance.UIManager_Instance.
		BlackTransitionalperiod(0,1f,()=>{
				StaticManager.CurrentGame=CurrentGameInterface.MainGameScene;
				OrbbecController.Instance.IdleMainUserLost = false;
				StaticManager.Instance.UIManager_Instance.Blacking.transform.localScale = Vector3.zero;
			});//黑屏转场动画
		StaticManager.Instance.UIManager_Instance.SetCurrentInterfaceStage(InterfaceStage.NewbieGuide);//转换当前界面
		StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.PlayAnimation();//UI动画
		// Times the guide: 4 s until user-exit checking and the exit UI move, then 18.5 s more
		// before the loading timer.
		yield return new WaitForSeconds(4);
		if(CheckSingleSkeletonMaster.Instance!=null)
			{
				CheckSingleSkeletonMaster.Instance.IsCheckUserExit=true;
			}
		StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.UserExitUIMove();
		yield return new WaitForSeconds(18.5f);
		if (!StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.IsHelpingJumpLoading)//防止 玩家跳过操作指引动画
		{
		    //此时开启计时器
			StaticManager.Instance.UIManager_Instance._UIMD_Loading.StartInvokeing();
		}
		// Set in both cases, so a later skip cannot start the loading timer a second time.
		StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.IsHelpingJumpLoading = true;
	}
	////开启CG主界面的加载过程
	private IEnumerator CGLoadingMainGame()
	{
		userImageTw=DOTween.To(()=>userImage.fillAmount,p=>userImage.fillAmount=p,1,2f).OnComplete(()=>{
			StaticManager.Instance.UIManager_Instance._UIMD_OrbbecDepthMap.IsCharacterDistinguishDepthMapOpen=false;
		});//播放扫描动画
		StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.DepthFull,false);
			userLostCoroutine=StartCoroutine(CGIdleMainUserLostEvent());//丢失
			yield return new WaitForSeconds(2.1f);
			StopCoroutine(userLostCoroutine);
		FindObjectOfType<PlayCGBackGround>().StopCGBG();
		RectTransform tmpRect = StaticManager.Instance.UIManager_Instance.Blacking.GetComponent<RectTransform>();
		// Moves Blacking to the last sibling so it draws over everything else in its parent during
		// the fade.
		tmpRect.SetSiblingIndex(tmpRect.transform.parent.childCount-1);
		StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(1f,0.5f);
		yield return new WaitForSeconds(0.5f);
		//切换场景
		StaticManager.CurrentGame=CurrentGameInterface.CGIdleIngMainGameScene;
		Application.LoadLevel("Main_GameScene");
	}
	//丢失角色事件
	IEnumerator IdleMainUserLostEvent(){
		while(true){
			if(OrbbecController.Instance!=null){
				if(OrbbecController.Instance.IdleMainUserLost){
					userImageTw.Kill(false);
					IsGoOnGame=false;
					userImageTw=DOTween.To(()=>userImage.fillAmount,p=>userImage.fillAmount=p,0,1f);
					StopCoroutine(distinguishCoroutine);
					OrbbecController.Instance.DropAllUsers();
					OrbbecController.Instance.IdleMainUserLost = false;
					FindObjectOfType<AIAutoGame>().ReStartCurTime();
					break;					
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// Same rollback as the home-screen watcher, but clears the CG flag instead.
	/// </summary>
	IEnumerator CGIdleMainUserLostEvent(){
		while(true){
			if(OrbbecController.Instance.IdleMainUserLost){
				userImageTw.Kill(false);
				userImageTw=DOTween.To(()=>userImage.fillAmount,p=>userImage.fillAmount=p,0,1f);
				StopCoroutine(distinguishCoroutine);
				OrbbecController.Instance.DropAllUsers();
				IsCGIngGoGame = false;
				OrbbecController.Instance.IdleMainUserLost = false;
				FindObjectOfType<AIAutoGame>().ReStartCurTime();
				break;
			}
			yield return null;
		}
		
	}

	void AutoOpenGame(){
		if(StaticManager.CurrentGame == CurrentGameInterface.CGIdleIngMainGameScene)
		{
			distinguishCoroutine=StartCoroutine(UserDistinguishTransitionNewbieGuide());
		}
	}

	private IEnumerator SetDynamic3DNoShow(){
		// Fades the 3D cover to opaque black over 1.5 s, matching the black transition, before
		// destroying the dynamic 3D object.
		DOTween.To(()=>BlackIng3D.material.color,p=>BlackIng3D.material.color=p,new Color(0f,0f,0f,1f),1.5f);
		yield return new WaitForSeconds(1.5f);
		Destroy(dynamic3D);
		yield return null;
	}

	private IEnumerator ImageCrossFadeAlphaPingPong(Image image,float maxAlpha){
		while(true){
			image.DOFade(0,1.5f);
			yield return new WaitForSeconds(1.5f);
			image.DOFade(maxAlpha,1.5f);
			yield return new WaitForSeconds(1.5f);
		}
	}

	private IEnumerator OpenOrbbecLoading(){
		// The loop waits for the depth camera only on Android; elsewhere it ends at once.
		while(OrbbecController.Instance!=null&&!OrbbecController.Instance.IsInit3DCameraRes&&Application.platform==RuntimePlatform.Android){
			yield return null;
		}
		if(StaticManager.CurrentGame==CurrentGameInterface.MainGameScene){
			// Reveals the 3D view by fading the black cover to transparent over 0.5 s after a 1 s
			// delay.
			DOTween.To(()=>BlackIng3D.material.color,p=>BlackIng3D.material.color=p,new Color(0f,0f,0f,0),0.5f).SetDelay(1f);
		}
	}
}
