// Plain stand-in for the DOTween tweening library, written from its callers (Basics.cs, Sequences.cs):
// tweens of a Vector3 with the library's default ease (out-quad), relative ends, loops (Yoyo goes back
// and forth) and sequences. Tweens advance each frame by Time.deltaTime from the value at their start.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, startedUp;
        float elapsed;

        internal abstract float Length { get; }
        internal abstract void Goto(float time);

        /// <summary>Advances by dt through loops; true once all loops are played.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            float length = Length;
            int loop = length > 0 ? (int)(elapsed / length) : loops;
            bool done = loops >= 0 && loop >= loops;
            float time = done ? length : elapsed - loop * length;
            if (done) loop = loops - 1;
            // Incremental loops restart here like Restart, unlike DOTween, which adds the change
            // again on each loop.
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? length - time : time);
            return done;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly float duration;
        Vector3 start, end;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            end = endValue;
            this.duration = duration;
        }

        internal override float Length { get { return duration; } }

        internal override void Goto(float time)
        {
            if (!startedUp)
            {
                startedUp = true;
                start = getter();
                if (relative) end += start;
            }
            float p = duration > 0 ? Math.Clamp(time / duration, 0, 1) : 1;
            setter(start + (end - start) * (1 - (1 - p) * (1 - p)));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        internal override float Length { get { return items.Count == 0 ? 0 : items.Max(i => i.at + i.tween.Length * Math.Max(i.tween.loops, 1)); } }

        public float Duration(bool includeLoops = true) { return Length * (includeLoops ? Math.Max(loops, 1) : 1); }

        public Sequence Append(Tween t) { return Insert(Length, t); }
        public Sequence Join(Tween t) { return Insert(lastStart, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.running.Remove(t);
            items.Add((atPosition, t));
            lastStart = atPosition;
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var (at, tween) in items)
                if (tween.startedUp || time >= at) tween.Goto(Math.Clamp(time - at, 0, tween.Length));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        /// <summary>
        /// All settings are ignored in this stub, unlike DOTween, where Init applies them.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener(getter, setter, endValue, duration));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween
        {
            running.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in running.ToList()) if (t.Advance(dt)) running.Remove(t);
        }

        internal static void Kill() { running.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => new Vector3(target.position.x, 0, 0), v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => new Vector3(0, target.position.y, 0), v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Euler angles are blended straight from the current to the given values, so 350 to 10
            // turns the long way. DOTween's default rotate mode takes the shortest way.
            return DOTween.To(() => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => new Vector3(0, target.localScale.y, 0), v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0, endValue, 0), duration);
        }
    }
}
