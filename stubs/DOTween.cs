// Stand-in for DOTween (DG.Tweening), which cannot be had here: a small working tween engine,
// written from the project's calls and holding only those. Every ease is linear. StubHost.RunFrame
// moves the tweens on with the frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static List<Tween> sTweens = new List<Tween>();

        /// <summary>
        /// Init ignores all its arguments and returns nothing in this stub, whereas DOTween's Init
        /// sets up the engine and returns an object for chaining further settings.
        /// </summary>
        public static void Init(bool recycleAllTweens = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            var tween = new Tweener(getter, setter, endValue, duration);
            sTweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            sTweens.Add(sequence);
            return sequence;
        }

        // A tween that finishes its last loop fires OnComplete and is dropped.
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in sTweens.ToArray())
            {
                if (sTweens.Contains(tween) && tween.Goto(tween.mElapsed += deltaTime))
                {
                    sTweens.Remove(tween);
                    tween.mOnComplete?.Invoke();
                }
            }
        }

        internal static void Drop(Tween tween)
        {
            sTweens.Remove(tween);
        }

        internal static int Kill(object target)
        {
            return sTweens.RemoveAll(tween => tween.mTarget == target);
        }

        internal static void KillAll()
        {
            sTweens.Clear();
        }
    }

    public abstract class Tween
    {
        internal object mTarget;
        internal float mDuration;
        internal float mElapsed;
        internal int mLoops = 1;
        internal LoopType mLoopType;
        internal bool mRelative;
        internal bool mStarted;
        internal TweenCallback mOnComplete;

        internal float FullDuration
        {
            get { return mLoops < 0 ? float.PositiveInfinity : mDuration * mLoops; }
        }

        // Sets the tween to a time on its whole timeline, loops included; the start values are
        // read on the first call. Returns true once the last loop is done.
        internal bool Goto(float time)
        {
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            bool done = time >= FullDuration;
            int loop = done ? mLoops - 1 : (int)(time / mDuration);
            float position = done ? mDuration : time - loop * mDuration;
            Apply(mLoopType == LoopType.Yoyo && loop % 2 == 1 ? mDuration - position : position);
            return done;
        }

        internal abstract void Startup();

        internal abstract void Apply(float position);
    }

    public class Tweener : Tween
    {
        Func<Vector3> mGetter;
        Action<Vector3> mSetter;
        Vector3 mStart;
        Vector3 mEnd;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            mGetter = getter;
            mSetter = setter;
            mEnd = endValue;
            mDuration = duration;
        }

        internal override void Startup()
        {
            mStart = mGetter();
            if (mRelative)
                mEnd = mStart + mEnd;
        }

        internal override void Apply(float position)
        {
            mSetter(mStart + (mEnd - mStart) * (position / mDuration));
        }
    }

    // Its tweens move only as its timeline says; a tween is started when the timeline reaches it.
    public class Sequence : Tween
    {
        List<KeyValuePair<float, Tween>> mItems = new List<KeyValuePair<float, Tween>>();
        float mLastStart;

        public Sequence Append(Tween tween)
        {
            return Insert(mDuration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(mLastStart, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Drop(tween);
            mItems.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            mLastStart = atPosition;
            mDuration = Math.Max(mDuration, atPosition + tween.FullDuration);
            return this;
        }

        public float Duration()
        {
            return FullDuration;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float position)
        {
            foreach (KeyValuePair<float, Tween> item in mItems)
            {
                if (position >= item.Key || item.Value.mStarted)
                    item.Value.Goto(Math.Max(0, position - item.Key));
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T tween) where T : Tween
        {
            tween.mRelative = true;
            return tween;
        }

        // loops -1 plays for ever.
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.mLoops = loops;
            tween.mLoopType = loopType;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.mOnComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.position, v => target.position = v, endValue, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => new Vector3(target.position.x, 0, 0), v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => new Vector3(0, target.position.y, 0), v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => new Vector3(0, target.localScale.y, 0), v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0, endValue, 0), duration));
        }

        // Drops the target's tweens without OnComplete.
        public static int DOKill(this Transform target, bool complete)
        {
            // The complete argument is ignored here; in DOTween, passing true first brings the
            // tweens to their end and fires their OnComplete.
            return DOTween.Kill(target);
        }

        static Tweener On(Transform target, Tweener tween)
        {
            tween.mTarget = target;
            return tween;
        }
    }
}
