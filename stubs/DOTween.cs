// Stand-in for DOTween, not the library: a tween moves its value over its duration on the engine
// stand-in's frames. Only the members that the game calls.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear }
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Object target;
        internal Action<float> set;
        internal float duration, time;
        Ease ease = Ease.OutQuad;
        TweenCallback done;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener OnComplete(TweenCallback action) { done = action; return this; }

        internal bool Step()
        {
            if (target == null) return true;
            time += Engine.dt;
            float k = Math.Min(1, time / duration);
            set(ease == Ease.Linear ? k : k * (2 - k));
            if (k < 1) return false;
            done?.Invoke();
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        static float L(float a, float b, float k) => a + (b - a) * k;
        static Vector3 L(Vector3 a, Vector3 b, float k) => new Vector3(L(a.x, b.x, k), L(a.y, b.y, k), L(a.z, b.z, k));

        static Tweener To(Object target, Action<float> set, float duration)
        {
            Tweener t = new Tweener { target = target, set = set, duration = duration };
            Engine.tweens.Add(t.Step);
            return t;
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            Vector3 a = t.position;
            return To(t, k => t.position = L(a, end, k), duration);
        }

        /// <summary>
        /// The Euler angles are moved in straight lines, unlike DOTween, which turns the rotation
        /// as a quaternion.
        /// </summary>
        public static Tweener DORotateQuaternion(this Transform t, Quaternion end, float duration)
        {
            Vector3 a = t.rotation.eulerAngles;
            return To(t, k => t.rotation = new Quaternion { eulerAngles = L(a, end.eulerAngles, k) }, duration);
        }

        public static Tweener DOFade(this AudioSource s, float end, float duration)
        {
            float a = s.volume;
            return To(s, k => s.volume = L(a, end, k), duration);
        }

        public static Tweener DOColor(this Material m, Color end, float duration)
        {
            Color a = m.color;
            return To(m, k => m.color = new Color(L(a.r, end.r, k), L(a.g, end.g, k), L(a.b, end.b, k), L(a.a, end.a, k)), duration);
        }
    }
}
