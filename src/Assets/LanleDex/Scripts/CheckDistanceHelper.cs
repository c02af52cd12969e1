/*
 * Each frame, this finds how far the tracked user's centre of mass is from the sensor (its z
 * value) and compares that with the near and far limits. If the current user ID is zero, it uses
 * the nearest of all detected users instead. While a user is too near or too far, it dispatches a
 * true near or far event every frame. Once either has fired, it dispatches false for both a single
 * time when the distance returns between the limits.
 */
using UnityEngine;
using Orbbec;

public class CheckDistanceHelper : MonoBehaviour
{

	private float NearestDistance;
	private bool triggerNormal = false, activeNear = false, activeFar = false;
	private OrbbecUser curUser;
	public float TooNearDistance = 1500;
	public float TooFarDistance = 3000;
	#region Unity Lifecycle

	void Update()
	{
		if (OrbbecManager.Instance == null)
			return;
		if (!OrbbecController.Instance.GetCurUserData(out curUser))
			return;

		// Reset every frame. Staying at float.MaxValue means no positive reading was found.
		NearestDistance = float.MaxValue;
		#region UserID != null
		if (curUser.UserID > 0)
		{
			Vector3 curCOM = OrbbecManager.Instance.GetUserCOM(curUser.UserID);
			if (curCOM.z < NearestDistance) NearestDistance = curCOM.z;
			// A z of zero or less counts as no reading, so it is never near. With the defaults,
			// z=1200 is near, z=3500 is far, and z=2000 is neither.
			activeNear = NearestDistance < TooNearDistance && NearestDistance > 0;
			activeFar = NearestDistance > TooFarDistance;
		}
		#endregion

		#region UserID == 0
		else
		{
			int[] curUserIDs = OrbbecManager.Instance.GetUserArray();

			#region No User
			if (curUserIDs == null || curUserIDs.Length == 0)
			{
				// Returns before any dispatch, so the near and far flags keep the previous frame's
				// values.
				return;
			}
			#endregion

			#region Has User

			for (int i = 0; i < curUserIDs.Length; i++)
			{
				Vector3 curCOM = OrbbecManager.Instance.GetUserCOM(curUserIDs[i]);


				// Skips users whose z is zero or less, so a user with no valid reading cannot
				// become the nearest.
				if (curCOM.z > 0 && curCOM.z < NearestDistance) NearestDistance = curCOM.z;
			}
			activeNear = curUserIDs.Length > 0 && NearestDistance < TooNearDistance;
			// The MaxValue check stops "far" from firing when every user had no valid reading.
			activeFar = curUserIDs.Length > 0 && NearestDistance > TooFarDistance && NearestDistance < float.MaxValue;
		}

		#endregion
		#endregion

		#region TriggerEvent

		if (activeNear)
			StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.ScreenDistance_Near, true);
		if (activeFar)
			StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.ScrrenDistance_Far, true);

		// triggerNormal is latched on the same frame near or far first turns true. The pair of
		// false events goes out only once, on the first frame where both flags are clear.
		if (triggerNormal)
		{
			if (!activeNear && !activeFar)
			{
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.ScrrenDistance_Far, false);
				StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.ScreenDistance_Near, false);
				triggerNormal = false;
			}
		}
		else
		{
			triggerNormal = activeNear || activeFar;
		}

		#endregion
	}

	#endregion
}
