// Small working replacement of the DOTween library (DG.Tweening): only the calls the scripts
// make. Tweens move their target frame by frame on scaled time, with their ease, loops and
// completion callback.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutQuint }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal Action onComplete;

        public Tween SetEase(Ease e) { ease = e; return this; }
        /// <summary>
        /// A count of -1, which DOTween takes as endless looping, ends the tween on its first frame
        /// here: Goto clamps elapsed to duration times loops, a negative value, and reports the
        /// end.
        /// </summary>
        public Tween SetLoops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                default: return t;
            }
        }

        // Moves to the given time; true when the last loop has ended.
        internal bool Goto(float time)
        {
            elapsed = Math.Min(time, duration * loops);
            int loop = duration <= 0 ? loops - 1 : Math.Min((int)(elapsed / duration), loops - 1);
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - loop * duration) / duration);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            apply(Eased(t));
            return elapsed >= duration * loops;
        }
    }

    public static class ShortcutExtensions
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        // Tweens advance in the Update of one hidden object kept across scene loads.
        class TweenRunner : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in tweens.ToList())
                {
                    if (!tweens.Contains(tween)) continue;
                    if (tween.target == null) { tweens.Remove(tween); continue; }
                    if (tween.Goto(tween.elapsed + Time.deltaTime)) Finish(tween);
                }
            }
        }

        static void Finish(Tween tween)
        {
            tweens.Remove(tween);
            if (tween.onComplete != null) tween.onComplete();
        }

        static Tween Add(Transform target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.position.x;
            return Add(target, duration, t => { var p = target.position; p.x = Lerp(start, endValue, t); target.position = p; });
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.position.y;
            return Add(target, duration, t => { var p = target.position; p.y = Lerp(start, endValue, t); target.position = p; });
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return Add(target, duration, t => target.localPosition = Lerp(start, endValue, t));
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.y;
            return Add(target, duration, t => { var p = target.localPosition; p.y = Lerp(start, endValue, t); target.localPosition = p; });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return Add(target, duration, t => target.localScale = Lerp(start, endValue, t));
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        // Fast turns the short way round; FastBeyond360 turns by the whole difference.
        static Vector3 Turn(Vector3 start, Vector3 end, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return end - start;
            Func<float, float> shortest = d => ((d % 360) + 540) % 360 - 180;
            return new Vector3(shortest(end.x - start.x), shortest(end.y - start.y), shortest(end.z - start.z));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = target.eulerAngles, turn = Turn(start, endValue, mode);
            return Add(target, duration, t => target.eulerAngles = start + turn * t);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = target.localEulerAngles, turn = Turn(start, endValue, mode);
            return Add(target, duration, t => target.localEulerAngles = start + turn * t);
        }

        public static Tween DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = target.localPosition;
            return Add(target, duration, t =>
                target.localPosition = Lerp(start, endValue, t) + Vector3.up * (jumpPower * (float)Math.Abs(Math.Sin(Math.PI * numJumps * t)))).SetEase(Ease.Linear);
        }

        // Shakes around the start position in random directions, dying away, and ends where it
        // began.
        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            // vibrato and randomness are ignored here, unlike DOTween, which uses them to set how
            // often it shakes and how far the directions vary; here each frame picks a fresh
            // random direction.
            Vector3 start = target.position;
            return Add(target, duration, t =>
            {
                double angle = UnityEngine.Random.Range(0f, 360f) * Math.PI / 180;
                Vector3 offset = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle)) * (strength * (1 - t));
                target.position = snapping ? new Vector3((float)Math.Round(start.x + offset.x), (float)Math.Round(start.y + offset.y), start.z) : start + offset;
            }).SetEase(Ease.Linear);
        }

        public static int DOKill(this Transform target, bool complete = false)
        {
            var killed = tweens.Where(t => t.target == target).ToList();
            foreach (var tween in killed)
            {
                tweens.Remove(tween);
                if (complete && tween.Goto(tween.duration * tween.loops) && tween.onComplete != null) tween.onComplete();
            }
            return killed.Count;
        }
    }
}
