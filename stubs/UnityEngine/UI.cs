// Stand-in for UnityEngine.UI (Unity can't be had here): Image, RawImage, Text, Slider and Canvas as plain state.
using DG.Tweening;

namespace UnityEngine
{
    public class Canvas : Behaviour { public RenderMode renderMode; }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        [System.NonSerialized] float crossFadeAlpha = 1;
        public RectTransform rectTransform => GetComponent<RectTransform>();
        /// <summary>Fades the drawn alpha (not color) over duration.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            DOTween.To(() => crossFadeAlpha, a => crossFadeAlpha = a, alpha, duration).SetEase(Ease.Linear).SetUpdate(ignoreTimeScale);
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }

    public class RawImage : Graphic { public Texture texture; }
    public class Text : Graphic { public string text = ""; }

    public class Slider : MonoBehaviour
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }
}
