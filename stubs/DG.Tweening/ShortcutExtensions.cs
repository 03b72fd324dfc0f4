// Small working replacement of DOTween (DG.Tweening): shortcut tweens on engine and UI objects.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Values.Lerp, Values.Add);
        }

        /// <summary>
        /// Unlike DOTween, whose DOMove and DOMoveY take an optional snapping flag that rounds the
        /// moved values to whole numbers, these two stub shortcuts have no such parameter and never
        /// snap.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Values.Lerp, Values.Add);
        }

        /// <summary>Moves only the world y; x and z stay whatever they are.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.position.y,
                y => { Vector3 p = target.position; target.position = new Vector3(p.x, y, p.z); },
                endValue, duration, Values.Lerp, Values.Add);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration, Values.Lerp, Values.Add);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration, Values.Lerp, Values.Add);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration, Values.Lerp, Values.Add);
        }

        /// <summary>Moves only the alpha of the text colour.</summary>
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a,
                a => { Color c = target.color; c.a = a; target.color = c; },
                endValue, duration, Values.Lerp, Values.Add);
        }
    }

    /// <summary>Unclamped interpolation (elastic eases overshoot) and offsets for relative tweens.</summary>
    internal static class Values
    {
        internal static float Lerp(float a, float b, float k) { return a + (b - a) * k; }
        internal static float Add(float a, float b) { return a + b; }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k));
        }
        internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        internal static Color Lerp(Color a, Color b, float k)
        {
            return new Color(Lerp(a.r, b.r, k), Lerp(a.g, b.g, k), Lerp(a.b, b.b, k), Lerp(a.a, b.a, k));
        }
        internal static Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
    }
}
