// Stand-in for DOTween, not the library: a small working replacement with the calls src/ makes.
// A tween runs over frame time, ends exactly on its target value and calls OnComplete once, after its last loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InQuad, OutQuad, InExpo, OutExpo, OutCirc }
    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        internal object m_Target;
        internal bool m_Killed;
        internal Action m_Begin;          // takes the start value when the tween starts (after its delay)
        internal Action<float> m_Apply;   // sets the value at an eased position from 0 to 1
        internal float m_Duration;
        private float m_Delay, m_Elapsed;
        private int m_Loops = 1, m_LoopsDone;
        private LoopType m_LoopType;
        private Ease m_Ease = Ease.OutQuad;
        private bool m_Started;
        private TweenCallback m_OnComplete;

        public Tweener SetEase(Ease ease) { m_Ease = ease; return this; }
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) { m_Loops = loops; m_LoopType = loopType; return this; }
        public Tweener SetDelay(float delay) { m_Delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { m_OnComplete = action; return this; }

        public void Kill(bool complete = false)
        {
            if (m_Killed) return;
            if (complete) Finish(Math.Max(m_Loops, 1) - 1);
            else m_Killed = true;
        }

        void Finish(int lastLoop)
        {
            m_Killed = true;
            if (!m_Started) m_Begin?.Invoke();
            m_Apply(m_LoopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : 1f);
            m_OnComplete?.Invoke();
        }

        internal void Step(float dt)
        {
            if (m_Delay > 0f)
            {
                m_Delay -= dt;
                if (m_Delay > 0f) return;
                dt = -m_Delay;
            }
            if (!m_Started)
            {
                m_Started = true;
                m_Begin?.Invoke();
            }
            m_Elapsed += dt;
            while (m_Elapsed >= m_Duration)
            {
                m_LoopsDone++;
                if (m_Loops >= 0 && m_LoopsDone >= m_Loops)
                {
                    Finish(m_LoopsDone - 1);
                    return;
                }
                m_Elapsed -= m_Duration;
                if (m_Duration <= 0f) break;
            }
            float p = m_Duration > 0f ? m_Elapsed / m_Duration : 1f;
            if (m_LoopType == LoopType.Yoyo && m_LoopsDone % 2 == 1) p = 1f - p;
            m_Apply(Evaluate(p));
        }

        float Evaluate(float t)
        {
            switch (m_Ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                default: return t;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> s_Tweens = new List<Tweener>();

        static DOTween() { Engine.Frame += Update; }

        internal static Tweener Play(object target, float duration, Action begin, Action<float> apply)
        {
            Tweener t = new Tweener { m_Target = target, m_Duration = duration, m_Begin = begin, m_Apply = apply };
            s_Tweens.Add(t);
            return t;
        }

        static void Update(float dt)
        {
            foreach (Tweener t in s_Tweens.ToArray()) if (!t.m_Killed) t.Step(dt);
            s_Tweens.RemoveAll(t => t.m_Killed);
        }

        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (Tweener t in s_Tweens.ToArray())
                if (!t.m_Killed && Equals(t.m_Target, target)) { t.Kill(complete); count++; }
            return count;
        }

        /// <summary>
        /// complete is ignored: tweens are only marked killed and no OnComplete runs, whereas
        /// DOTween's KillAll(true) completes each tween before killing it.
        /// </summary>
        public static int KillAll(bool complete = false)
        {
            foreach (Tweener t in s_Tweens) t.m_Killed = true;
            int count = s_Tweens.Count;
            s_Tweens.Clear();
            return count;
        }

        internal static float Lerp(float a, float b, float t) { return t == 1f ? b : a + (b - a) * t; }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// ignoreTimeScale is ignored in this stub; in DOTween, true makes the delayed call run on
        /// unscaled time.
        /// </summary>
        public static Tweener DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Play(null, delay, null, e => { }).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) { return target.DOScale(new Vector3(endValue, endValue, endValue), duration); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(target, duration, () => from = target.localScale, e => target.localScale = DOTween.Lerp(from, endValue, e));
        }

        /// <summary>
        /// snapping is ignored in this stub, as in DOLocalMoveX, DOLocalMoveY and DOMoveZ; in
        /// DOTween, true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(target, duration, () => from = target.localPosition, e => target.localPosition = DOTween.Lerp(from, endValue, e));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Play(target, duration, () => from = target.localPosition.x, e => target.localPosition = new Vector3(DOTween.Lerp(from, endValue, e), target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Play(target, duration, () => from = target.localPosition.y, e => target.localPosition = new Vector3(target.localPosition.x, DOTween.Lerp(from, endValue, e), target.localPosition.z));
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.Play(target, duration, () => from = target.position.z, e => target.position = new Vector3(target.position.x, target.position.y, DOTween.Lerp(from, endValue, e)));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Play(target, duration, () => from = target.fillAmount, e => target.fillAmount = DOTween.Lerp(from, endValue, e));
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}
