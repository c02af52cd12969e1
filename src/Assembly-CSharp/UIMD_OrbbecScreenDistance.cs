/*
 * Toggles two child images named ScreenDistance_Near and ScreenDistance_Far in response to events.
 * Init looks up both images under this transform, then registers one event listener per image that
 * turns it on or off from the event payload.
 */
using UnityEngine;

public class UIMD_OrbbecScreenDistance : UIBase
{
    UnityEngine.UI.Image ScreenDistance_Near;
    UnityEngine.UI.Image ScreenDistance_Far;

    public override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);
      
        ScreenDistance_Near = my_Transform.FindChild("ScreenDistance_Near").GetComponent <UnityEngine.UI.Image>();
        ScreenDistance_Far = my_Transform.FindChild("ScreenDistance_Far").GetComponent<UnityEngine.UI.Image>();

        // The payload is cast to bool, so any other type throws. Events are ignored unless the
        // main game scene is current, which leaves the image as it was.
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.ScreenDistance_Near,(o)=>
        {
            if (StaticManager.CurrentGame == CurrentGameInterface.MainGameScene)
            {
                ScreenDistance_Near.gameObject.SetActive((bool)o);
            }
        });

        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.ScrrenDistance_Far, (o) =>
        {
            if (StaticManager.CurrentGame == CurrentGameInterface.MainGameScene)
            {
                ScreenDistance_Far.gameObject.SetActive((bool)o);
            }
        });
    }
    
}
