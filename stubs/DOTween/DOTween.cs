// Stand-in for DOTween (DG.Tweening): tweens and sequences really interpolate, advanced by UnityEngine.PlayerLoop.Tick.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core {
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening {
    public delegate void TweenCallback();

    public abstract class Tween {
        // Times closer than this count as equal, so float sums of frame times reach their ends.
        internal const float Epsilon = 1e-5f;
        internal TweenCallback onComplete;
        internal int loops = 1, loopsDone;
        internal bool unscaled, active = true, nested, started;
        internal float duration, local;
        internal int createdFrame = Time.frameCount;

        internal Tween() { TweenManager.Add(this); }

        internal virtual bool TargetDestroyed { get { return false; } }
        internal virtual void Startup() { }
        // Moves forward inside one loop from local time 'from' to 'to'.
        internal abstract void Render(float from, float to);
        // Puts everything back to the loop's start.
        internal abstract void Rewind();

        internal void Step(float dt) {
            if (!started) { started = true; Startup(); }
            while (active) {
                var target = local + dt;
                if (target < duration - Epsilon) { Render(local, target); local = target; return; }
                dt = Math.Max(target - duration, 0f);
                Render(local, duration);
                local = duration;
                if (loops >= 0 && ++loopsDone >= loops) { Finish(); return; }
                Rewind();
                local = 0;
                if (duration <= 0) return;
            }
        }

        internal void Complete() {
            if (!started) { started = true; Startup(); }
            Render(local, duration);
            local = duration;
            Finish();
        }

        void Finish() {
            active = false;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween {
        readonly UnityEngine.Object _target;
        readonly bool _hasTarget;
        Action _startup;
        Action<float> _apply;

        Tweener(UnityEngine.Object target, float duration) {
            _target = target;
            _hasTarget = target is object;
            this.duration = duration;
        }

        // The start value is read when the tween starts; the default ease is OutQuad, as in DOTween.
        internal static Tweener Create<T>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T end,
            float duration, Func<T, T, float, T> lerp) {
            var start = default(T);
            var tweener = new Tweener(target, duration);
            tweener._startup = () => start = getter();
            tweener._apply = f => setter(lerp(start, end, f));
            return tweener;
        }

        internal override bool TargetDestroyed { get { return _hasTarget && _target == null; } }
        internal override void Startup() { _startup(); }
        internal override void Rewind() { Apply(0f); }

        internal override void Render(float from, float to) {
            // Every tweener here is eased OutQuad, because this stub has no SetEase; DOTween lets
            // each tween choose its own ease.
            var t = duration <= 0 ? 1f : Math.Min(to / duration, 1f);
            Apply(1f - (1f - t) * (1f - t));
        }

        void Apply(float f) {
            if (TargetDestroyed) active = false;
            else _apply(f);
        }
    }

    // Sequences run linearly; nested tweens keep their own ease and callbacks.
    public sealed class Sequence : Tween {
        internal readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal void Add(float at, Tween tween) {
            if (tween.nested || started) return;
            tween.nested = true;
            items.Add(new KeyValuePair<float, Tween>(at, tween));
            duration = Math.Max(duration, at + tween.duration);
        }

        internal override void Render(float from, float to) {
            foreach (var item in items) {
                var tween = item.Value;
                if (item.Key > to || !tween.active || tween.loopsDone > 0) continue;
                if (!tween.started) { tween.started = true; tween.Startup(); }
                var t = to - item.Key >= tween.duration - Epsilon ? tween.duration : to - item.Key;
                tween.Render(tween.local, t);
                tween.local = t;
                // Here a nested tween ends after one pass, whatever SetLoops gave it, whereas
                // DOTween plays a nested tween's finite loops inside its sequence.
                if (t >= tween.duration && tween.active) { tween.loopsDone = 1; tween.onComplete?.Invoke(); }
            }
        }

        internal override void Rewind() {
            for (var i = items.Count - 1; i >= 0; i--) {
                var tween = items[i].Value;
                if (!tween.started || !tween.active) continue;
                tween.Rewind();
                tween.local = 0;
                tween.loopsDone = 0;
            }
        }
    }

    // Tweens start getting time on the frame after the one that created them. A frame count that
    // went back means the player loop was reset, and the tweens from before are dropped.
    static class TweenManager {
        static readonly List<Tween> _tweens = new List<Tween>();
        static bool _hooked;
        static int _lastFrame;

        static void CheckReset() {
            if (Time.frameCount < _lastFrame) _tweens.Clear();
            _lastFrame = Time.frameCount;
        }

        internal static void Add(Tween tween) {
            if (!_hooked) { _hooked = true; PlayerLoop.Tick += Update; }
            CheckReset();
            _tweens.Add(tween);
        }

        static void Update() {
            CheckReset();
            var frame = Time.frameCount;
            try {
                foreach (var tween in _tweens.ToArray()) {
                    if (!tween.active || tween.nested || tween.createdFrame >= frame) continue;
                    if (tween.TargetDestroyed) { tween.active = false; continue; }
                    tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
            }
            finally {
                _tweens.RemoveAll(t => !t.active || t.nested);
            }
        }
    }

    public static class DOTween {
        public static Sequence Sequence() { return new Sequence(); }

        /// <summary>
        /// This stub offers only a Color overload, whereas DOTween's To also has overloads for
        /// floats, ints, vectors and other types.
        /// </summary>
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
            return Tweener.Create(null, getter, setter, endValue, duration, Lerp.C);
        }
    }

    public static class DOVirtual {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) {
            var s = DOTween.Sequence().AppendInterval(delay).OnComplete(callback);
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    static class Lerp {
        internal static float F(float a, float b, float f) { return a + (b - a) * f; }
        internal static Vector2 V2(Vector2 a, Vector2 b, float f) { return new Vector2(F(a.x, b.x, f), F(a.y, b.y, f)); }
        internal static Vector3 V3(Vector3 a, Vector3 b, float f) { return new Vector3(F(a.x, b.x, f), F(a.y, b.y, f), F(a.z, b.z, f)); }
        internal static Color C(Color a, Color b, float f) { return new Color(F(a.r, b.r, f), F(a.g, b.g, f), F(a.b, b.b, f), F(a.a, b.a, f)); }
    }

    public static class TweenSettingsExtensions {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween {
            if (!t.started) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }

        public static Sequence AppendInterval(this Sequence s, float interval) {
            if (!s.started) s.duration += interval;
            return s;
        }
    }

    public static class TweenExtensions {
        // Tweens play from creation, so Play only hands the tween back.
        public static T Play<T>(this T t) where T : Tween { return t; }

        // Kill(true) completes first, except for infinite loops, which DOTween cannot complete.
        public static void Kill(this Tween t, bool complete = false) {
            if (!t.active) return;
            if (complete && t.loops >= 0) t.Complete();
            t.active = false;
        }
    }

    public static class ShortcutExtensions {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            return Tweener.Create(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp.V3);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration) {
            return Tweener.Create(target, () => target.position.z, z => {
                var p = target.position;
                target.position = new Vector3(p.x, p.y, z);
            }, endValue, duration, Lerp.F);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
            return Tweener.Create(target, () => target.alpha, a => target.alpha = a, endValue, duration, Lerp.F);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) {
            return Tweener.Create(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp.V2);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration) {
            return Tweener.Create(target, () => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration, Lerp.F);
        }
    }
}
