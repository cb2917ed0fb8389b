// Replacement for the DOTween package: tweens whose values move over the engine stand-in's frames,
// sequences, loops, delays and completion callbacks; DOVirtual.DelayedCall ignores the time scale.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear }

    public enum LoopType { Restart }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        readonly UnityEngine.Object target;
        readonly Action begin;
        readonly Action<float> apply;
        internal float duration;
        float delay, elapsed;
        int loops = 1;
        bool begun, independent;
        Ease ease = Ease.OutQuad;
        TweenCallback complete;

        static Tween() { Engine.Tick += Update; }

        internal Tween(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            running.Add(this);
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        /// <summary>-1 loops for ever.</summary>
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
        public Tween OnComplete(TweenCallback action) { complete = action; return this; }
        /// <summary>True: runs on unscaled time, also while the game is paused.</summary>
        public Tween SetUpdate(bool isIndependentUpdate) { independent = isIndependentUpdate; return this; }

        internal void Stop() { running.Remove(this); }

        /// <summary>Puts the tween at a position within one loop; its start values are read when it first moves.</summary>
        internal virtual void Goto(float position)
        {
            if (!begun) { begun = true; begin?.Invoke(); }
            float t = duration <= 0 ? 1 : Mathf.Clamp01(position / duration);
            apply?.Invoke(ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t));
        }

        bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            float position = elapsed - delay;
            while (position >= duration && loops != 1 && duration > 0)
            {
                position -= duration;
                elapsed -= duration;
                if (loops > 0) loops--;
            }
            Goto(Math.Min(position, duration));
            return position >= duration;
        }

        static void Update()
        {
            foreach (Tween t in running.ToList())
            {
                // A tween whose target is destroyed is killed, as in the package's safe mode.
                if (!ReferenceEquals(t.target, null) && t.target == null) { running.Remove(t); continue; }
                if (!running.Contains(t) || !t.Advance(t.independent ? Time.unscaledDeltaTime : Time.deltaTime)) continue;
                running.Remove(t);
                try { t.complete?.Invoke(); }
                catch (Exception e) { UnityEngine.Debug.Log("Tween callback failed: " + e); }
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        internal Sequence() : base(null, 0, null, null) { }

        public Sequence Append(Tween t)
        {
            // Once appended, the tween's own OnComplete and loops no longer run, because the
            // sequence only moves its values through one loop; DOTween still fires a nested
            // tween's callbacks and plays its loops.
            t.Stop();
            items.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Goto(float position)
        {
            float start = 0;
            foreach (Tween t in items)
            {
                if (position >= start) t.Goto(position - start);
                start += t.duration;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(null, 0, null, null).SetDelay(delay).SetUpdate(ignoreTimeScale).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tween(target, duration, () => from = target.position, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = default, to = Quaternion.Euler(endValue);
            return new Tween(target, duration, () => from = target.localRotation, t => target.localRotation = Quaternion.Slerp(from, to, t));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tween(target, duration, () => from = target.localScale, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tween(target, duration, () => from = target.localScale.y,
                t => target.localScale = new Vector3(target.localScale.x, Mathf.Lerp(from, endValue, t), target.localScale.z));
        }

        public static Tween DOColor(this Material target, Color endValue, float duration)
        {
            Color from = default;
            return new Tween(target, duration, () => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }
    }
}
