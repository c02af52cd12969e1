/*
 * Shows and hides the power-up outfits attached to the player with DOTween scale animations.
 * OnEnable finds the protection cover, wing and rocket children under the player, so the Show
 * methods depend on it having run. Showing activates an outfit and bounces it to full size. Hiding
 * shrinks it to zero and deactivates it when the tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class Player_PropCloth : MonoBehaviour {

    Transform ProtectionCover_Cloth; //保护罩道具外观
    Transform Wing_Cloth; //飞翼外观
    Transform Rocket_Cloth; //火箭外观
    Transform rocketLeft;
    Transform rocketRight;

    private void OnEnable() {
        ProtectionCover_Cloth = StaticManager.Instance.PlayerSystem.transform.FindChild("ProtectionCover");
        Wing_Cloth = StaticManager.Instance.PlayerSystem.transform.FindChild("Wing");
        Rocket_Cloth = StaticManager.Instance.PlayerSystem.transform.FindChild("Rocket");
        // These paths are relative to the rocket object; the two halves are animated separately
        // from their parent.
        rocketLeft = Rocket_Cloth.transform.FindChild("rocket_Gro_Fbx/rocketLeft");
        rocketRight = Rocket_Cloth.transform.FindChild("rocket_Gro_Fbx/rocketRight");
    }

    /**保护罩外观显示*/
    public void ProtectionCover_Cloth_Show(bool isShow) {
        if (isShow) {
            ProtectionCover_Cloth.gameObject.SetActive(true);
            ProtectionCover_Cloth.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce);
        }
        else {
            // The outfit stays active while it shrinks and is turned off only in the completion
            // callback.
            ProtectionCover_Cloth.transform.DOScale(Vector3.zero, 1f).OnComplete(() => {
                ProtectionCover_Cloth.gameObject.SetActive(false);
            });
        }
    }

    /**飞翼外观显示*/
    public void Wing_Cloth_Show(bool isShow) {
        if (isShow) {
            Wing_Cloth.gameObject.SetActive(true);
            Wing_Cloth.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce);
        }
        else {
            Wing_Cloth.transform.DOScale(Vector3.zero, 1f).OnComplete(() => {
                Wing_Cloth.gameObject.SetActive(false);
            });
        }
    }

    /**火箭外观显示*/
    public void Rocket_Cloth_Show(bool isShow) {
        if (isShow) {
            Rocket_Cloth.gameObject.SetActive(true);
            // Each half pops to full size in 0.2 s, then slides to 0.05 outward along local X.
            rocketLeft.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBounce).OnComplete(() => {
                rocketLeft.DOLocalMoveX(-0.05f, 0.2f);
            });
            rocketRight.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBounce).OnComplete(() => {
                rocketRight.DOLocalMoveX(0.05f, 0.2f);
            });
        }
        else {
            // Hiding shrinks each half, then slides it out to 0.1 along local X.
            rocketLeft.DOScale(Vector3.zero, 0.2f).OnComplete(() => {
                rocketLeft.DOLocalMoveX(-0.1f, 0.2f);
            });
            rocketRight.DOScale(Vector3.zero, 0.2f).OnComplete(() => {
                rocketRight.DOLocalMoveX(0.1f, 0.2f);
                // The whole rocket is deactivated in the right half's callback once its shrink
                // ends; both halves shrink over the same 0.2 s.
                Rocket_Cloth.gameObject.SetActive(false);
            });
        }
    }
}
