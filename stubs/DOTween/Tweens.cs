// Replacement of the DOTween tween library: the tweens the scripts call. Each moves its value over its
// duration on the engine's frames, sets the end value, then runs OnComplete and OnKill.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public delegate void TweenCallback();

    /// <summary>
    /// Only three of DOTween's many eases exist here.
    /// </summary>
    public enum Ease { OutQuad, OutBack, InBack }

    /// <summary>
    /// There is no Kill, Pause, SetDelay or SetLoops, all of which DOTween's Tween offers.
    /// </summary>
    public class Tween {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onKill;

        /// <summary>Moves the tween on; true once it has finished and been killed.</summary>
        internal bool Step(float deltaTime) {
            if (target == null) return true;
            elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Eased(t));
            if (t < 1) return false;
            Run(onComplete);
            Run(onKill);
            return true;
        }

        float Eased(float t) {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease) {
                case Ease.OutBack: return 1 + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static void Run(TweenCallback callback) {
            try {
                callback?.Invoke();
            } catch (Exception e) {
                Debug.LogException(e);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween {
            t.onKill = action;
            return t;
        }
    }

    public static class ShortcutExtensions {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) {
            // The start value is read when the call is made, while DOTween reads it when the tween
            // first updates, so a change made in between is not taken as the start here.
            Vector3 start = target.position;
            return TweenRunner.Add(target, duration, e => target.position = Vector3.LerpUnclamped(start, endValue, e));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) {
            float start = target.position.y;
            return TweenRunner.Add(target, duration, e => {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, start + (endValue - start) * e, p.z);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            Vector3 start = target.localScale;
            return TweenRunner.Add(target, duration, e => target.localScale = Vector3.LerpUnclamped(start, endValue, e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOText(this Text target, string endValue, float duration) {
            return TweenRunner.Add(target, duration, e => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * Math.Clamp(e, 0, 1))));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration) {
            float start = target.color.a;
            return TweenRunner.Add(target, duration, e => {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, start + (endValue - start) * e);
            });
        }
    }

    /// <summary>The hidden behaviour that moves every tween on each frame.</summary>
    class TweenRunner : MonoBehaviour {
        static TweenRunner runner;
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply) {
            if (runner == null) {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
                tweens = new List<Tween>();
            }
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        void Update() {
            foreach (Tween t in tweens.ToArray()) {
                if (t.Step(Time.deltaTime)) tweens.Remove(t);
            }
        }
    }
}
