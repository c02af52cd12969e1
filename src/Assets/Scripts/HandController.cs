/*
 * Drives a UI hand image from tracked hand positions once the main game scene is active. The
 * incoming position is scaled, clamped to the screen and applied locally, while isTouch checks
 * distance against a radius set through SetR.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HandController : MonoBehaviour
{
    private Vector2 _pos;

    private Image _Image_hand;

    private float _R;

    private float Width = 0.7f * Screen.width;

    private float Height = 0.7f * Screen.height;

    /// <summary>
    /// Caches the image, then waits one frame at a time until the main game scene is current before
    /// subscribing, and only on Android with a tracker instance.
    /// </summary>
    private IEnumerator Start()
    {
        _Image_hand = GetComponent<Image>();
        while (StaticManager.CurrentGame != CurrentGameInterface.MainGameScene)
        {
            yield return null;
        }
        if (Application.platform == RuntimePlatform.Android && null != OrbbecController.Instance)
        {
            OrbbecController.Instance.UserHandMoveCallback += UserHandMove;
        }
    }

    public void SetR(float _R)
    {
        this._R = _R;
    }

    /// <summary>
    /// The radius is 0 until SetR is called, so this returns false until then.
    /// </summary>
    public bool isTouch(Vector2 _pos)
    {
        return Vector2.Distance(transform.position, _pos) < _R;
    }

    public void SetHandPos(Vector3 _pos)
    {
        this._pos = _pos;
        _Image_hand.rectTransform.localPosition = _pos;

    }

    private void UserHandMove(object sender, UserSkeletonEventArgs e)
    {
        // On a 1920-wide screen, an x of 1 gives 1344, which the checks below clamp to 960.
        Vector3 vector = new Vector3(e.Screenposition.x * Width, e.Screenposition.y * Height, transform.localPosition.z);
        if (vector.x > Screen.width * 0.5f)
        {
            vector.x = Screen.width * 0.5f;
        }
        if (vector.x < Screen.width * 0.5f * -1f)
        {
            vector.x = Screen.width * 0.5f * -1f;
        }

        if (vector.y > Screen.height * 0.5f)
        {
            vector.y = Screen.height * 0.5f;
        }
        if (vector.y < Screen.height * 0.5f * -1f)
        {
            vector.y = Screen.height * 0.5f * -1f;
        }
        SetHandPos(vector);
    }

    public void Hide()
    {
        // DOTween fades alpha to 0 over one second.
        _Image_hand.DOFade(0, 1);
    }
}
