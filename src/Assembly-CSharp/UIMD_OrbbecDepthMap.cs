/*
 * Holds three RawImages that show depth maps on the character-distinguish, main-game and user-lost
 * panels. Each update, on Android and only when OrbbecController.Instance exists, the same
 * user-label image is assigned to every panel whose Is…Open flag is true. On start, three
 * coroutines each wait until their image first has a texture, then fade it to full alpha over one
 * second regardless of timeScale. Init sets only the character-distinguish flag to true; the other
 * two stay false until something else sets them, as UIMD_OrbbecUserLost does for the lost map.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UIMD_OrbbecDepthMap : UIBase
{
    UnityEngine.UI.RawImage CharacterDistinguishDepthMap;
    public bool IsCharacterDistinguishDepthMapOpen;
    UnityEngine.UI.RawImage MainGameDepthMap;
    public bool IsMainGameDepthMapOpen;
    UnityEngine.UI.RawImage LostGameDepthMap;
    public bool IsLostGameDepthMapOpen;

    public  override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);
        IsCharacterDistinguishDepthMapOpen = true;
        MainGameDepthMap = my_Transform.FindChild("Canvas/RightModule/DepthMap/_DepthMap").GetComponent<UnityEngine.UI.RawImage>();//进度深度图
        CharacterDistinguishDepthMap = my_Transform.FindChild("Canvas/CharacterDistinguish/CharacterDistinguishDepthMap").GetComponent<UnityEngine.UI.RawImage>();
        LostGameDepthMap = my_Transform.FindChild("Canvas/UserLost/_userLostDepth").GetComponent<UnityEngine.UI.RawImage>();




        StartFunction += () =>
        {
          
          
            StartCoroutine(ShowCharacterDistinguishDepthMap());


            StartCoroutine(ShowGameMainDepthMap());

            StartCoroutine(ShowUserLostDepthMap());
        };

        UpdateFunction += () =>
        {
            // On other platforms no texture is ever assigned, so the three fade coroutines keep
            // waiting every frame.
            if (OrbbecController.Instance!=null&& Application.platform == RuntimePlatform.Android)
            {
                SetCharacterDistinguishDepthMapShow(OrbbecController.Instance.getUserLabelImage());
                SetGameMainDepthMapShow(OrbbecController.Instance.getUserLabelImage());
                SetLostGameDepthMapShow(OrbbecController.Instance.getUserLabelImage());
            }
        };
    }

    IEnumerator ShowCharacterDistinguishDepthMap()
    {
        // Polls once per frame until the first texture arrives; the fade then runs a single time.
        while (CharacterDistinguishDepthMap.texture==null)
        {
            yield return null;
        }
        // SetUpdate(true) runs the fade on unscaled time, which matters because the user-lost
        // screen sets Time.timeScale to 0.
        CharacterDistinguishDepthMap.DOFade(1, 1).SetUpdate(true);
    }
    IEnumerator ShowUserLostDepthMap()
    {
    
        while (LostGameDepthMap.texture == null)
        {
            yield return null;
        }
        LostGameDepthMap.DOFade(1, 1).SetUpdate(true);
    }
    IEnumerator ShowGameMainDepthMap()
    {

        while (MainGameDepthMap.texture == null)
        {
            yield return null;
        }
        MainGameDepthMap.DOFade(1, 1).SetUpdate(true);
    }

    void  SetCharacterDistinguishDepthMapShow(object  texture)
    {
        if (!IsCharacterDistinguishDepthMapOpen) return;
        // A non-Texture object makes this cast throw, while null just clears the image.
        CharacterDistinguishDepthMap.texture = (Texture)texture;
    }
    void SetGameMainDepthMapShow(object texture)
    {

        if (!IsMainGameDepthMapOpen) return;
        MainGameDepthMap.texture = (Texture)texture;
    }
    void SetLostGameDepthMapShow(object texture)
    {
        if (!IsLostGameDepthMapOpen) return;
        LostGameDepthMap.texture =(Texture) texture;
    }
}
