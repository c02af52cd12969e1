// Stand-in for DOTween (DG.Tweening), which can't be had here: DOTween.To for float, int, Vector2, Vector3 and
// Color, the shortcut extensions the game calls, and Tweener with eases, delay, unscaled update, callbacks and
// Kill. Tweens start on the next update (taking their start value then) and advance every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only five eases exist here. DOTween's Ease enum has many more and starts its numbering with
    /// Unset, so a number cast to Ease names a different curve here than in DOTween.
    /// </summary>
    public enum Ease { Linear, OutQuad, InBack, OutBack, OutBounce }
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public class Tweener
    {
        internal object target;
        internal Action<float> apply;
        internal Action capture;
        internal float duration, delay, elapsed;
        internal bool unscaled, started, paused, dead;
        internal Ease ease = Ease.OutQuad;
        TweenCallback onStart, onUpdate, onComplete;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener OnStart(TweenCallback action) { onStart = action; return this; }
        public Tweener OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal void Update()
        {
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; }
            if (!started) { started = true; capture(); onStart?.Invoke(); }
            elapsed += dt;
            Goto(duration <= 0 ? 1 : Math.Min(1, elapsed / duration));
        }

        internal void Goto(float t)
        {
            apply(Eased(t));
            onUpdate?.Invoke();
            if (t < 1) return;
            dead = true;
            onComplete?.Invoke();
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2);
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        internal static float Lerp(float a, float b, float k) => a + (b - a) * k;

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, object target = null)
        {
            T start = default;
            var t = new Tweener { duration = duration, target = target };
            t.capture = () => start = getter();
            t.apply = k => setter(lerp(start, end, k));
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(getter, setter, endValue, duration, Lerp);
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, k) => (int)Math.Round(a + (b - a) * k));
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(getter, setter, endValue, duration, Vector3.LerpUnclamped);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Make(getter, setter, endValue, duration, Color.LerpUnclamped);

        internal static void Update()
        {
            foreach (Tweener t in tweens.ToArray())
                if (!t.dead && !t.paused) t.Update();
            tweens.RemoveAll(t => t.dead);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tweener t, bool complete = false)
        {
            if (t == null || t.dead) return;
            if (complete) { if (!t.started) t.capture(); t.Goto(1); }
            t.dead = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(() => t.localScale, v => t.localScale = v, endValue, duration, Vector3.LerpUnclamped, t);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            DOTween.Make(() => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration, DOTween.Lerp, t);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            DOTween.Make(() => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration, DOTween.Lerp, t);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(() => t.localPosition, v => t.localPosition = v, endValue, duration, Vector3.LerpUnclamped, t);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            DOTween.Make(() => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration, DOTween.Lerp, t);
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration) =>
            DOTween.Make(() => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration, DOTween.Lerp, t);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) =>
            DOTween.Make(() => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration, DOTween.Lerp, t);
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            DOTween.Make(() => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration, DOTween.Lerp, g);

        /// <summary>Pauses every tween on this transform; returns how many.</summary>
        public static int DOPause(this Transform t)
        {
            var on = DOTween.tweens.Where(x => ReferenceEquals(x.target, t) && !x.dead).ToList();
            // Nothing in this stub clears paused, so a tween stopped by DOPause stays still until
            // it is killed, whereas DOTween can resume it with Play or DOPlay.
            on.ForEach(x => x.paused = true);
            return on.Count;
        }
    }
}
