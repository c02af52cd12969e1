/*
 * Holds references to the UI modules and drives them from one MonoBehaviour. It looks up the
 * transition image in Awake, calls Init on every module in Start, and calls UpdateInvokeing on
 * five of them each frame. The Windows editor gets keyboard and mouse shortcuts that dispatch the
 * same events the sensor input would send. BlackTransitionalperiod fades the transition image for
 * scene changes and runs the callbacks it is given.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
//UI管理类
public class UIManager : MonoBehaviour {

	public InterfaceStage CurrentInterfaceStage;//当前界面判断
	[HideInInspector]
	public Image Blacking;

	public UIMD_WingProgressBar _UIMD_WingProgressBar;
	public UIMD_OrbbecDepthMap _UIMD_OrbbecDepthMap;
	public UIMD_PropTimeBar _UIMD_PropTimeBar;
	public UIMD_OrbbecScreenDistance _UIMD_OrbbecScreenDistance;
	public UIMD_CloseAnAccount _UIMD_CloseAnAccount;
	public UIMD_NewbieGuide _UIMD_NewbieGuide;
	public UIMD_Loading _UIMD_Loading;
	public UIMD_JellySpreak _UIMD_JellySpreak;
	public UIMD_Health _UIMD_Health;
	public UIMD_UserDistinguish _UIMD_UserDistinguish;
	public UIMD_Other _UIMD_Other;
	public UIMD_OrbbecUserLost _UIMD_OrbbecUserLost;
	//AI自动游戏
	public AIAutoGame _AIAutoGame;

	void Awake () {
		// Throws in Awake if the child "Canvas/transition" or its Image is missing.
		Blacking = transform.FindChild("Canvas/transition").GetComponent<Image>();
	}

	void Start () {
		Init ();
	}

	/// <summary>
	/// Modules are ticked in a fixed order; JellySpreak is ticked here although Init never calls
	/// StartInvokeing on it.
	/// </summary>
	void Update(){
		_UIMD_WingProgressBar.UpdateInvokeing();
		_UIMD_OrbbecDepthMap.UpdateInvokeing();
		_UIMD_PropTimeBar.UpdateInvokeing();
		_UIMD_JellySpreak.UpdateInvokeing();
		_UIMD_UserDistinguish.UpdateInvokeing();

		// Shortcuts exist only when running in the Windows editor; in builds, Update only ticks
		// the modules.
		if(Application.platform==RuntimePlatform.WindowsEditor){
			if(Input.GetKeyDown(KeyCode.Space)||Input.GetMouseButtonDown(0)){
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.UserDistinguish,null);
			}
			// GetKey is used, so the Wing event fires on every frame the key is held.
			if(Input.GetKey(KeyCode.B)){
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.Wing,null);
			}
			if(Input.GetKeyDown(KeyCode.A)){
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.UserLost,true);
			}
			if(Input.GetKeyDown(KeyCode.S)){
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.UserLost,false);
			}
			if(Input.GetKey(KeyCode.X)){
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.UserExit,true);
			}
			if(Input.GetKeyDown(KeyCode.F)){
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.WingBar,null);
			}
			if(Input.GetKeyDown(KeyCode.J))
			{
				OrbbecController.Instance.IdleMainUserLost = true;
			}
			// QuitGame is sent every frame: true while Q is held and false otherwise, so listeners
			// see the key released at once.
			if(Input.GetKey(KeyCode.Q))
			{
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.QuitGame,true);
			}else{
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.QuitGame,false);
			}
		}
	}

	/// <summary>
	/// Called from Start, so every module is set up before the first Update ticks any of them.
	/// </summary>
	void Init () {
		_UIMD_WingProgressBar.Init();
		_UIMD_WingProgressBar.StartInvokeing();
		_UIMD_OrbbecDepthMap.Init(5);
		_UIMD_OrbbecDepthMap.StartInvokeing();
		_UIMD_PropTimeBar.Init(3);
		_UIMD_PropTimeBar.StartInvokeing();
		_UIMD_OrbbecScreenDistance.Init();
		_UIMD_CloseAnAccount.Init();
		_UIMD_NewbieGuide.Init();
		_UIMD_Loading.Init();
		_UIMD_JellySpreak.Init();
		_UIMD_Health.Init();
		_UIMD_UserDistinguish.Init();
		_UIMD_UserDistinguish.StartInvokeing();
		_UIMD_OrbbecUserLost.Init();
		_UIMD_Other.Init();
	}

	public void SetUICameraRenderMode(RenderMode mode){
		// Looks up the Canvas again on every call instead of keeping a reference.
		transform.FindChild("Canvas").GetComponent<Canvas>().renderMode = mode;
	}

	public void SetCurrentInterfaceStage(InterfaceStage stage){
		CurrentInterfaceStage = stage;
	}

	/// <summary>
	/// 黑屏转场动画
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	/// <param name="time">Time.</param>
	/// <param name="completeCallBack">Complete call back.</param>
	public void BlackTransitionalperiod(float alpha,float time,Action completeCallBack = null,Action startCallBack=null){
		// SetUpdate(true) makes the fade ignore Time.timeScale, so it still plays while the game
		// is paused; an alpha of 1 fades the image in and 0 fades it out.
		Blacking.DOFade(alpha,time).OnStart(()=>{
			// The image is scaled to 1.1 when the tween starts, before startCallBack runs.
			Blacking.transform.localScale = Vector3.one*1.1f;
			if(startCallBack!=null){
				startCallBack();
			}
		}).OnComplete(()=>{
			if(completeCallBack!=null){
				completeCallBack();
			}
		}).SetUpdate(true);
	}

}
