/*
 * Keeps its Image over the player while injured: Init adds FollowPlayer to the update delegate,
 * and it projects a point 1.8 units up and right of the player into screen space.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIMD_JellySpreak : UIBase {
	[HideInInspector]
	public Image spreak;
	public List<Sprite> spreakBox;
	public override void Init(int UpdateFrame = 1, bool IsRunning = true)
	{
		base.Init(UpdateFrame, IsRunning);
		this.spreak = this.my_Transform.GetComponent<Image>();
		this.UpdateFunction += FollowPlayer;
	}

	public void FollowPlayer()
	{
		if(StaticManager.Instance.Player_Status_Instance.IsBeInJured)
			spreak.transform.position = Camera.main.WorldToScreenPoint(
				StaticManager.Instance.Player_Status_Instance.transform.position + Vector3.up * 1.8f + Vector3.right * 1.8f);
	}

}
