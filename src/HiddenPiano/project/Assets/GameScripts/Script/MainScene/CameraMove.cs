/*
 * Moves the camera vertically to follow the player once an opening glance is over. Each LateUpdate
 * works out a lowest allowed camera height (MixHeight) from the current best height stage, then
 * KeepPlayerHeight chooses between a fixed offset above the player, a softened offset while
 * injured, and a slow pull back up to MixHeight. Rocket or wing time, or a short flag from
 * CancleMixHeightMotoWard, overrides that lower limit. MoveCamera must run to end the glance
 * outside the idle scene, or the camera never starts following.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CameraMove : MonoBehaviour {

	public bool IsSetHeight;//设置状态
	public float NeedUpHeight;//需调整到的高度
	public float NeedDownHeight;//每次上调幅度
	public float CurrentDownHeight;
	public float MixHeight;//当前关卡最低安全高度
	public float MaxHeight;//当前关卡最大安全高度
	public float tempMixHeight;//cameraheight
	/// <summary>
	/// While true, LateUpdate returns early and the camera does not follow the player.
	/// </summary>
	public bool IsOpenGlance = false;
	public bool IsCancleMotoWardMixHeight = false;
	/// <summary>
	/// Reused position buffers, so that no new vectors are built each frame.
	/// </summary>
	Vector3 tmpV3_1;
	Vector3 tmpV3_2;
	Vector3 tmpV3_3;
	Transform my_Transform;

	void Start(){
		IsOpenGlance = true;
		if(StaticManager.CurrentGame == CurrentGameInterface.CGIdleScene)//如果是待机界面
		{
			IsOpenGlance = false;
		}
		my_Transform = transform;
	}

	/// <summary>
	/// Tweens the camera to y = 6 over 8 seconds, then ends the glance so LateUpdate takes over.
	/// </summary>
	public void MoveCamera(){
		my_Transform.DOMoveY(6,8).OnComplete(()=>{
			IsOpenGlance=false;
		});
	}

	/// <summary>
	/// Runs after Update, so the player's position for this frame is already final.
	/// </summary>
	void LateUpdate () {
		if(IsOpenGlance){
			return;
		}
		if(!StaticManager.Instance.Player_Status_Instance.IsBeInJured)
		{
			// Precedence reads this as (stage * EveryStageHeight == 120) ? 6 : (stage - 1) *
			// EveryStageHeight + 6; with EveryStageHeight 40, stage 3 gives 6 and stage 2 gives
			// 46.
			MixHeight = StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage()*StaticManager.Instance.PedalCreateAndRecycle_Instance.EveryStageHeight==120?6:(StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage()-1)* StaticManager.Instance.PedalCreateAndRecycle_Instance.EveryStageHeight+6;
			
			MaxHeight = StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage()==1?StaticManager.Instance.PedalCreateAndRecycle_Instance.EveryStageHeight:StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage()*StaticManager.Instance.PedalCreateAndRecycle_Instance.EveryStageHeight;
		}
		// Once health is gone, the limit drops to 6 whatever the stage.
		if(StaticManager.Instance.Player_Status_Instance.status.CurrentHealth<=0)
		{
			MixHeight = 6;
		}
		KeepPlayerHeight();

	}
	
	//保持玩家处于最高处
	public void KeepPlayerHeight()
	{
		// Fixed follow when the player is not injured and the offset camera would sit at or above
		// MixHeight, or a rocket or wing has more than 0.1 s left, or the limit is briefly
		// switched off.
		if((!StaticManager.Instance.Player_Status_Instance.IsBeInJured && StaticManager.Instance.PlayerSystem.transform.position.y + NeedUpHeight >= MixHeight)
		   ||(StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime>0.1f||StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime>0.1f) || IsCancleMotoWardMixHeight)
		{
			tmpV3_1.x=0;
			tmpV3_1.y=StaticManager.Instance.PlayerSystem.transform.position.y+NeedUpHeight;
			tmpV3_1.z=my_Transform.position.z;
			my_Transform.position=tmpV3_1;

			CurrentDownHeight = NeedUpHeight;
			
		}
		else if(StaticManager.Instance.Player_Status_Instance.IsBeInJured)
		{
			// Moves the offset 10% of the way toward NeedDownHeight on every call.
			CurrentDownHeight = Mathf.Lerp(CurrentDownHeight,NeedDownHeight,0.1f);
			tmpV3_2.x = my_Transform.position.x;
			tmpV3_2.y = StaticManager.Instance.PlayerSystem.transform.position.y+CurrentDownHeight;
			tmpV3_2.z = my_Transform.position.z;
			my_Transform.position = tmpV3_2;
			if(my_Transform.position.y<MixHeight)
			{
				tmpV3_2=my_Transform.position;
				tmpV3_2.y=MixHeight;
				my_Transform.position=tmpV3_2;
			}
		}
		if(!IsCancleMotoWardMixHeight)
		{
			// Climbs at most 0.25 units per call, so the speed depends on frame rate.
			if(my_Transform.position.y<MixHeight && StaticManager.Instance.GameMainData_Instance.rocket.CurrentRemainingTime<=0.1f && StaticManager.Instance.GameMainData_Instance.wing.CurrentRemainingTime<=0.1f){
			tmpV3_3=my_Transform.position;
			tmpV3_3.y=MixHeight;
			my_Transform.position = Vector3.MoveTowards(my_Transform.position,tmpV3_3,0.25f);
			}
		}
		
	}
	//强制趋向安全高度
	public void CancleMixHeightMotoWard()
	{
		IsCancleMotoWardMixHeight = true;
		// Invoke uses the method name as a string, so renaming waitForSecond stops the flag from
		// ever clearing.
		Invoke("waitForSecond",0.3f);
	}
	
	void waitForSecond()
	{
		IsCancleMotoWardMixHeight = false;
	}
	
}
