// Stand-in for the DOTween plug-in (DG.Tweening): a small working tween engine driven by the engine
// stand-in's frames (scaled time), with the shortcuts, settings and controls the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, OutQuad, OutBack, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }

    public class Tween
    {
        internal object m_Target;
        internal float m_Duration, m_Position;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_AutoKill = true, m_Playing = true, m_Killed, m_Complete, m_Started, m_InSequence;
        internal TweenCallback m_OnComplete, m_OnRewind;

        internal virtual float FullDuration { get { return m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops; } }
        internal virtual void Setup() { }
        internal virtual void Render(float position) { }

        internal void Goto(float position)
        {
            if (!m_Started) { m_Started = true; Setup(); }
            m_Position = Math.Min(position, FullDuration);
            Render(m_Position);
            if (m_Complete || m_Position < FullDuration) return;
            m_Complete = true;
            if (m_AutoKill && !m_InSequence) m_Killed = true;
            if (m_OnComplete != null)
            {
                try { m_OnComplete(); } catch (Exception e) { UnityEngine.Debug.LogError(e); }
            }
        }

        internal void Complete() { if (m_Loops >= 0 && !m_Killed) Goto(FullDuration); }

        public void PlayForward() { m_Playing = true; }
    }

    /// <summary>Moves one value from where it is when the tween starts to its end value.</summary>
    public class Tweener : Tween
    {
        internal Func<Action<float>> m_Setup;
        Action<float> m_Apply;

        internal override void Setup() { m_Apply = m_Setup(); }

        internal override void Render(float position)
        {
            float fraction = 1f;
            if (m_Duration > 0)
            {
                int loop = (int)(position / m_Duration);
                float local = position - loop * m_Duration;
                if (m_Loops >= 0 && loop >= m_Loops) { loop = m_Loops - 1; local = m_Duration; }
                fraction = local / m_Duration;
                if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1 - fraction;
            }
            m_Apply(Evaluate(m_Ease, fraction));
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2);
            }
        }
    }

    /// <summary>Plays the tweens inserted into it, each from its own start time.</summary>
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

        internal override float FullDuration { get { return m_Items.Count == 0 ? 0 : m_Items.Max(i => i.Key + i.Value.FullDuration); } }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.m_InSequence = true;
            DOTween.s_Tweens.Remove(t);
            m_Items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            return this;
        }

        internal override void Render(float position)
        {
            foreach (KeyValuePair<float, Tween> item in m_Items)
                if (position >= item.Key) item.Value.Goto(Math.Min(position - item.Key, item.Value.FullDuration));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        public static Sequence Sequence() { Sequence s = new Sequence(); s_Tweens.Add(s); return s; }

        internal static Tweener To(object target, float duration, Func<Action<float>> setup)
        {
            Tweener t = new Tweener { m_Target = target, m_Duration = duration, m_Setup = setup };
            s_Tweens.Add(t);
            return t;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Target is UnityEngine.Object o && o == null) t.m_Killed = true;
                if (!t.m_Killed && t.m_Playing && !t.m_Complete) t.Goto(t.m_Position + deltaTime);
                if (t.m_Killed) s_Tweens.Remove(t);
            }
        }

        internal static void KillAll() { s_Tweens.Clear(); }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            Tween[] found = s_Tweens.Where(t => t.m_Target == target && !t.m_Killed).ToArray();
            foreach (Tween t in found) action(t);
            return found.Length;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.m_Loops = loops; t.m_LoopType = loopType; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.m_AutoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.m_OnRewind = action; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.m_Playing = false; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 from = t.position; return f => t.position = Lerp(from, endValue, f); });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 from = t.localPosition; return f => t.localPosition = Lerp(from, endValue, f); });
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return DOTween.To(t, duration, () => { float from = t.localPosition.x; return f => t.localPosition = new Vector3(from + (endValue - from) * f, t.localPosition.y, t.localPosition.z); });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return DOTween.To(t, duration, () => { float from = t.localPosition.y; return f => t.localPosition = new Vector3(t.localPosition.x, from + (endValue - from) * f, t.localPosition.z); });
        }

        /// <summary>
        /// Here both modes tween localEulerAngles, and Fast is a plain lerp of the Euler angles, so
        /// a turn from 350 to 10 goes back through 180. DOTween's DORotate tweens world rotation,
        /// and Fast takes the shortest way.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(t, duration, () =>
            {
                // An added rotation adds its steps to the angle, so tweens that overlap add up.
                float done = 0;
                if (mode == RotateMode.LocalAxisAdd) return f => { t.localEulerAngles = t.localEulerAngles + endValue * (f - done); done = f; };
                Vector3 from = t.localEulerAngles;
                return f => t.localEulerAngles = Lerp(from, endValue, f);
            });
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) { return t.DORotate(endValue, duration); }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 from = t.localScale; return f => t.localScale = Lerp(from, endValue, f); });
        }

        /// <summary>
        /// Returns a single Tweener here, adding an |sin| arc to the straight path; DOTween's
        /// DOLocalJump returns a Sequence.
        /// </summary>
        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return DOTween.To(t, duration, () =>
            {
                Vector3 from = t.localPosition;
                return f => t.localPosition = Lerp(from, endValue, f) + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * f)), 0);
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10)
        {
            return DOTween.To(t, duration, () =>
            {
                Vector3 from = t.localEulerAngles;
                return f => t.localEulerAngles = from + punch * ((1 - f) * (float)Math.Sin(Math.PI * vibrato * f));
            }).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Here vibrato and randomness are ignored, and each frame picks a new random x/y offset
        /// that shrinks to zero. In DOTween they set how many shakes happen and how much their
        /// direction varies.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            return DOTween.To(t, duration, () =>
            {
                Vector3 from = t.localPosition;
                return f => t.localPosition = f >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (strength * (1 - f));
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return DOTween.To(t, duration, () => { Vector2 from = t.anchoredPosition; return f => t.anchoredPosition = from + (endValue - from) * f; });
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            return DOTween.To(t, duration, () => { float from = t.anchoredPosition.x; return f => t.anchoredPosition = new Vector2(from + (endValue - from) * f, t.anchoredPosition.y); });
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return DOTween.To(g, duration, () => { float from = g.color.a; return f => { Color c = g.color; c.a = from + (endValue - from) * f; g.color = c; }; });
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return DOTween.To(g, duration, () => { float from = g.alpha; return f => g.alpha = from + (endValue - from) * f; });
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return DOTween.To(g, duration, () =>
            {
                Color from = g.color;
                return f => g.color = new Color(from.r + (endValue.r - from.r) * f, from.g + (endValue.g - from.g) * f, from.b + (endValue.b - from.b) * f, from.a + (endValue.a - from.a) * f);
            });
        }

        /// <summary>
        /// withCallbacks is ignored here; in DOTween it decides whether a Sequence's internal
        /// callbacks fire.
        /// </summary>
        public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.ForTarget(target, t => t.Complete()); }
        public static int DOKill(this Component target) { return DOTween.ForTarget(target, t => t.m_Killed = true); }
        public static int DOPause(this Component target) { return DOTween.ForTarget(target, t => t.m_Playing = false); }
        public static int DOPlayForward(this Component target) { return DOTween.ForTarget(target, t => t.m_Playing = true); }
    }

    /// <summary>The tween component set up in the editor: DOPlay plays the tweens on its own object.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>
        /// Builds no tween from editor settings here and only resumes tweens whose target is a
        /// component of this object. DOTween's component creates its own tween from its settings,
        /// and DOPlay plays that tween.
        /// </summary>
        public void DOPlay()
        {
            foreach (Component c in gameObject.m_Components) c.DOPlayForward();
        }
    }
}
