// Stand-in of DOTween (DG.Tweening): each tween changes its target over game time on the engine
// stand-in's frames, with its delay, ease and loops, and calls OnComplete when it ends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only these six eases exist here, and any ease without its own case in Eased, Unset included,
    /// plays as OutQuad; DOTween has many more, such as sine, expo, elastic and bounce.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InCubic, OutCubic }
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// DOTween also has the WorldAxisAdd and LocalAxisAdd rotate modes and the CatmullRom path
    /// type, which are absent here.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, paused, killed, started;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;

        static float Eased(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        /// <summary>The eased position in the current loop; a Yoyo loop runs back on odd loops.</summary>
        void Apply(float total)
        {
            int loop = duration > 0 ? (int)(total / duration) : 0;
            float t = duration > 0 ? total / duration - loop : 1;
            bool finished = loops >= 0 && loop >= loops;
            if (finished) { loop = loops - 1; t = 1; }
            // Only Yoyo is handled, so Incremental plays like Restart here, while DOTween adds
            // each loop's change onto the next loop.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            apply(Eased(ease, t));
        }

        internal void Update()
        {
            if (killed || paused) return;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
            if (!started) { started = true; begin(); }
            elapsed += dt;
            Apply(elapsed);
            if (loops >= 0 && (duration <= 0 || elapsed >= duration * loops)) Complete();
        }

        internal void Complete()
        {
            if (killed) return;
            if (!started) { started = true; begin(); }
            Apply(duration * Math.Max(loops, 1));
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static readonly Action update = Update;

        static void Update()
        {
            foreach (Tween t in tweens.ToArray()) t.Update();
            tweens.RemoveAll(t => t.killed);
        }

        internal static Tweener To(object target, float duration, Action begin, Action<float> apply)
        {
            Engine.Updated -= update;
            Engine.Updated += update;
            Tweener t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static IEnumerable<Tween> Of(object target) { return tweens.Where(t => !t.killed && Equals(t.target, target)).ToArray(); }

        /// <summary>Kills the tweens of the target; with complete, they jump to their end first.</summary>
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in Of(target)) { if (complete) t.Complete(); t.killed = true; n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops; t.loopType = loopType; return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>true: runs on unscaled time, independent of Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return DOTween.To(target, duration, () => start = get(), f => set(start + (end - start) * f));
        }

        /// <summary>
        /// The snapping argument is ignored by every shortcut here that takes one; in DOTween it
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return Vector(t, duration, () => t.position, v => t.position = v, end);
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = v, end);
        }
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            float start = 0;
            return DOTween.To(t, duration, () => start = t.localPosition.x, f => { Vector3 p = t.localPosition; p.x = start + (end - start) * f; t.localPosition = p; });
        }
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            float start = 0;
            return DOTween.To(t, duration, () => start = t.localPosition.y, f => { Vector3 p = t.localPosition; p.y = start + (end - start) * f; t.localPosition = p; });
        }
        /// <summary>Fast takes the shortest way to the end rotation; FastBeyond360 turns through the angles as given.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 startEuler = Vector3.zero;
            Quaternion startRot = Quaternion.identity;
            return DOTween.To(t, duration, () => { startEuler = t.localEulerAngles; startRot = t.localRotation; }, f =>
            {
                if (mode == RotateMode.FastBeyond360) t.localEulerAngles = startEuler + (end - startEuler) * f;
                else t.localRotation = Quaternion.Slerp(startRot, Quaternion.Euler(end), f);
            });
        }
        /// <summary>Straight segments from the current local position through the points, at constant speed.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            Vector3[] points = null;
            float[] lengths = null;
            return DOTween.To(t, duration, () =>
            {
                points = new[] { t.localPosition }.Concat(path).ToArray();
                lengths = new float[points.Length];
                for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }, f =>
            {
                float d = f * lengths[lengths.Length - 1];
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < d) i++;
                if (points.Length == 1) return;
                float seg = lengths[i] - lengths[i - 1];
                t.localPosition = seg > 0 ? Vector3.Lerp(points[i - 1], points[i], (d - lengths[i - 1]) / seg) : points[i];
            });
        }
        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return Vector(t, duration, () => t.localScale, v => t.localScale = v, end);
        }
        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            float start = 0;
            return DOTween.To(t, duration, () => start = t.localScale.y, f => { Vector3 s = t.localScale; s.y = start + (end - start) * f; t.localScale = s; });
        }
        /// <summary>Shakes around the start position, less and less, and ends back on it.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            // vibrato and randomness are ignored here: each frame picks a fresh random offset
            // inside a cube that shrinks linearly, e.g. strength 1 at f 0.75 gives offsets in
            // -0.25 to 0.25, while in DOTween vibrato sets how often it shakes and randomness how
            // far its directions may differ.
            Vector3 start = Vector3.zero;
            Tweener tw = DOTween.To(t, duration, () => start = t.localPosition, f =>
            {
                float s = strength * (1 - f);
                t.localPosition = f >= 1 ? start : start + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
            });
            tw.ease = Ease.Linear;
            return tw;
        }
        public static Tweener DOFieldOfView(this Camera c, float end, float duration)
        {
            float start = 0;
            return DOTween.To(c, duration, () => start = c.fieldOfView, f => c.fieldOfView = start + (end - start) * f);
        }
        public static Tweener DOOffset(this Material m, Vector2 end, float duration)
        {
            Vector2 start = Vector2.zero;
            return DOTween.To(m, duration, () => start = m.mainTextureOffset, f => m.mainTextureOffset = start + (end - start) * f);
        }

        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOPause(this Component c) { return Set(c, true); }
        public static int DOPlay(this Component c) { return Set(c, false); }
        static int Set(object target, bool paused)
        {
            int n = 0;
            foreach (Tween t in DOTween.Of(target)) { t.paused = paused; n++; }
            return n;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this UnityEngine.UI.Graphic g, float end, float duration)
        {
            float start = 0;
            return DOTween.To(g, duration, () => start = g.color.a, f => { Color c = g.color; c.a = start + (end - start) * f; g.color = c; });
        }
        public static Tweener DOFillAmount(this UnityEngine.UI.Image i, float end, float duration)
        {
            float start = 0;
            return DOTween.To(i, duration, () => start = i.fillAmount, f => i.fillAmount = start + (end - start) * f);
        }
        public static Tweener DOValue(this UnityEngine.UI.Slider s, float end, float duration, bool snapping = false)
        {
            float start = 0;
            return DOTween.To(s, duration, () => start = s.value, f => s.value = start + (end - start) * f);
        }
        public static Tweener DOAnchorPos3D(this RectTransform r, Vector3 end, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTween.To(r, duration, () => start = r.anchoredPosition3D, f => r.anchoredPosition3D = start + (end - start) * f);
        }
    }
}
