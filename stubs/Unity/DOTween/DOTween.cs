// Stand-in for DOTween (DG.Tweening) (no Unity engine here): DOTween.To and Transform.DOScale tweens, interpolated
// with DOTween's default ease (OutQuad) by Engine's frame loop in game time; a tween on a destroyed target stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal bool active = true;
        internal Action<float> apply;

        internal void Advance(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { active = false; return; }
            elapsed = Math.Min(duration, elapsed + dt);
            float t = duration <= 0 ? 1 : elapsed / duration;
            apply(1 - (1 - t) * (1 - t));
            if (elapsed >= duration) active = false;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Start<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            T from = default(T);
            bool begun = false;
            var tw = new Tweener { duration = duration, target = target };
            tw.apply = t =>
            {
                if (!begun) { from = getter(); begun = true; }
                setter(lerp(from, endValue, t));
            };
            tweens.Add(tw);
            return tw;
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Start(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, setter.Target);
        }

        internal static void KillAll() { tweens.Clear(); }

        internal static void UpdateAll()
        {
            foreach (Tween t in tweens.ToArray()) if (t.active) t.Advance(Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Start(() => target.localScale, v => target.localScale = v, endValue, duration, Vector3.LerpUnclamped, target);
        }
    }
}
