// Stand-in for the DOTween plug-in (DG.Tweening): tweens move the real value (scale, rotation,
// position, colour alpha, a delayed call) over their duration as the frames pass, then call
// OnComplete. Sequences run their appended steps one after another and joined tweens together.
// DOTween is not on these machines. As DOTween's safe mode does, a tween whose target was
// destroyed is killed without its OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool completed, killed;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;

        /// <summary>Applies the value at a fraction 0..1 of the duration.</summary>
        internal abstract void Apply(float fraction);

        /// <summary>Advances; returns true once finished.</summary>
        internal virtual bool Advance(float dt)
        {
            if (killed) return true;
            if (!ReferenceEquals(target, null) && target == null) { killed = true; return true; }
            elapsed += dt;
            Apply(duration <= 0 ? 1f : Math.Min(1f, elapsed / duration));
            if (elapsed >= duration) { Complete(); return true; }
            return false;
        }

        internal void Complete()
        {
            if (completed) return;
            completed = true;
            if (onComplete != null) Engine.Guard(() => onComplete());
        }
    }

    public class Tweener : Tween
    {
        internal Action start;
        internal Action<float> apply;
        internal override void Apply(float fraction)
        {
            if (start != null) { start(); start = null; }
            apply?.Invoke(fraction);
        }
    }

    public class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> steps = new List<(Tween, float)>();
        float lastStart;

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            lastStart = duration;
            steps.Add((t, lastStart));
            duration = Math.Max(duration, lastStart + t.duration);
            return this;
        }

        public Sequence Join(Tween t)
        {
            DOTween.active.Remove(t);
            steps.Add((t, lastStart));
            duration = Math.Max(duration, lastStart + t.duration);
            return this;
        }

        public Sequence Play() { return this; }

        internal override void Apply(float fraction) { }

        internal override bool Advance(float dt)
        {
            if (killed) return true;
            float before = elapsed;
            elapsed += dt;
            foreach (var (tween, at) in steps)
            {
                if (tween.completed || tween.killed || elapsed < at) continue;
                tween.Advance(Math.Min(elapsed - at, elapsed - before));
            }
            if (elapsed >= duration) { Complete(); return true; }
            return false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        /// <summary>The engine's frame loop advances the tweens after Update and FixedUpdate.</summary>
        internal static void Update()
        {
            foreach (var t in active.ToArray())
                if (active.Contains(t) && t.Advance(Time.deltaTime)) active.Remove(t);
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        /// <summary>Kills every tween; with complete true they first jump to their end.</summary>
        public static int KillAll(bool complete)
        {
            int n = active.Count;
            foreach (var t in active.ToArray())
            {
                if (complete) { t.Apply(1f); t.Complete(); }
                t.killed = true;
            }
            active.Clear();
            return n;
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener
            {
                duration = duration,
                start = () => from = getter().a,
                apply = f => { var c = getter(); c.a = from + (endValue - from) * f; setter(c); }
            });
        }

        /// <summary>
        /// Tweens built here move linearly, while DOTween's default ease is OutQuad.
        /// </summary>
        internal static Tweener Vector(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Vector3 from = Vector3.zero;
            return Add(new Tweener
            {
                target = target,
                duration = duration,
                start = () => from = get(),
                apply = f => set(Vector3.Lerp(from, to, f))
            });
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tweener { duration = delay }).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return DOScale(t, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        /// <summary>
        /// The mode is ignored and local Euler angles are lerped, so 350 to 10 turns through 340
        /// degrees; DOTween's DORotate turns the world rotation, in Fast mode the short 20-degree
        /// way.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Vector(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Vector(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Vector(t, () => t.position, v => t.position = v, endValue, duration);
        }

        /// <summary>
        /// y and z stay pinned to their values when the tween is made, while DOTween's DOMoveX
        /// changes only x and leaves the other axes free.
        /// </summary>
        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return DOMove(t, new Vector3(endValue, t.position.y, t.position.z), duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return DOMove(t, new Vector3(t.position.x, endValue, t.position.z), duration);
        }

        /// <summary>Scale swings around its start by the punch, dying away, and ends where it began.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            // The elasticity argument is ignored here, unlike DOTween, which uses it to shape the
            // swing.
            return DOTween.Add(new Tweener
            {
                target = t,
                duration = duration,
                start = () => from = t.localScale,
                apply = f => t.localScale = from + punch * (float)(Math.Sin(f * Math.PI * (vibrato + 1)) * (1 - f))
            });
        }
    }
}
