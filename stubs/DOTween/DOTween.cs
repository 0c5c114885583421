// Stand-in for the tween library DOTween (DG.Tweening), which is not here; not its code. Only the
// calls the game's scripts make. A tween moves its value from where it is when the tween starts
// to the end value over game time, with its ease, and calls OnComplete after its last loop. It is
// dropped when its target is destroyed or killed. A hidden object that survives scene loads runs
// the tweens in the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
    }

    public enum RotateMode
    {
        LocalAxisAdd,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;
        private bool begun;
        private float elapsed;
        private int completedLoops;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>
        /// -1 loops for ever.
        /// </summary>
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal bool TargetLost
        {
            get { return !ReferenceEquals(target, null) && !target; }
        }

        /// <summary>
        /// Advances the tween; true once its last loop has ended.
        /// </summary>
        internal virtual bool Step(float seconds)
        {
            if (!begun)
            {
                begun = true;
                begin();
            }
            elapsed += seconds;
            while (true)
            {
                float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
                bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
                apply(Evaluate(ease, backwards ? 1 - t : t));
                if (t < 1)
                {
                    return false;
                }
                completedLoops++;
                if (loops >= 0 && completedLoops >= Math.Max(loops, 1) || duration <= 0)
                {
                    return true;
                }
                elapsed -= duration;
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            if (t <= 0 || t >= 1)
            {
                return t <= 0 ? 0 : 1;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine:
                    return (1 - (float)Math.Cos(t * Math.PI)) / 2;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>
    /// Runs its tweens and callbacks one after another.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly Queue<object> items = new Queue<object>();

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            items.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Enqueue(callback);
            return this;
        }

        internal override bool Step(float seconds)
        {
            while (items.Count > 0)
            {
                Tween tween = items.Peek() as Tween;
                if (tween == null)
                {
                    Engine.Invoke(((TweenCallback)items.Dequeue()).Invoke);
                }
                else if (tween.TargetLost || tween.Step(seconds))
                {
                    items.Dequeue();
                    DOTween.Complete(tween);
                    // Any time left over in this frame after a tween ends is dropped, so the next
                    // item begins at its start and only advances from the next frame. In DOTween a
                    // sequence lays its tweens on one timeline and the leftover time carries on
                    // into the next tween.
                    seconds = 0;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        private static DOTweenComponent driver;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!driver)
            {
                // A new player: no tween is left over from an earlier one.
                active.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            active.Add(tween);
            return tween;
        }

        internal static void Complete(Tween tween)
        {
            if (tween.onComplete != null && !tween.TargetLost)
            {
                Engine.Invoke(tween.onComplete.Invoke);
            }
        }

        internal static void Update(float seconds)
        {
            foreach (Tween tween in active.ToArray())
            {
                if (!active.Contains(tween))
                {
                    continue;
                }
                if (tween.TargetLost)
                {
                    active.Remove(tween);
                }
                else if (tween.Step(seconds))
                {
                    active.Remove(tween);
                    Complete(tween);
                }
            }
        }
    }

    /// <summary>
    /// Runs the tweens once a frame.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The start function reads the value when the tween starts and gives what sets it at an
        /// eased progress from 0 to 1.
        /// </summary>
        static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            Tweener tween = new Tweener { target = target, duration = duration };
            tween.begin = () => tween.apply = start();
            return DOTween.Add(tween);
        }

        static float Lerp(float a, float b, float t)
        {
            return t >= 1 ? b : a + (b - a) * t;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }

        static Tweener ToVector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 start = get();
                return t => set(Lerp(start, end, t));
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.localScale.y;
                return t => target.localScale = new Vector3(target.localScale.x, Lerp(start, endValue, t), target.localScale.z);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>
        /// Turns along the shorter way between the two rotations.
        /// </summary>
        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Quaternion a = target.rotation;
                Quaternion b = endValue;
                float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
                return t =>
                {
                    Quaternion q = new Quaternion(Lerp(a.x, sign * b.x, t), Lerp(a.y, sign * b.y, t), Lerp(a.z, sign * b.z, t), Lerp(a.w, sign * b.w, t));
                    float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                    target.rotation = t >= 1 ? b : new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
                };
            });
        }

        /// <summary>
        /// Adds the angles to the rotation the tween starts from, so it turns the whole way, past
        /// 180 degrees too.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return To(target, duration, () =>
            {
                Quaternion start = target.rotation;
                return t => target.rotation = start * Quaternion.Euler(endValue.x * t, endValue.y * t, endValue.z * t);
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return ToVector(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(Lerp(start, endValue, t), target.anchoredPosition.y);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.anchoredPosition.y;
                return t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Lerp(start, endValue, t));
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(start, endValue, t));
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(start, endValue, t));
            });
        }

        /// <summary>
        /// Drops the tweens of this target without completing them; gives how many.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return DOTween.active.RemoveAll(tween => ReferenceEquals(tween.target, target));
        }
    }
}
