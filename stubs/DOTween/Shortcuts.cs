// Stand-in for the tweening library's transform shortcuts (DG.Tweening.ShortcutExtensions): linear easing.
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(Transform t, float duration, Func<Action<float>> begin) => new Tweener(t, duration, begin);
        static float LerpUnclamped(float a, float b, float f) => a + (b - a) * f;
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => { var s = t.position; return f => t.position = Vector3.Lerp(s, endValue, f); });
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { var s = t.position.x; return f => { var p = t.position; p.x = LerpUnclamped(s, endValue, f); t.position = p; }; });
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { var s = t.position.y; return f => { var p = t.position; p.y = LerpUnclamped(s, endValue, f); t.position = p; }; });
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => { var s = t.localPosition; return f => t.localPosition = Vector3.Lerp(s, endValue, f); });
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { var s = t.localPosition.y; return f => { var p = t.localPosition; p.y = LerpUnclamped(s, endValue, f); t.localPosition = p; }; });

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping, fadeOut);
        /// <summary>Random offsets (about vibrato a second, fading if fadeOut) around the start local position, back at it at the end.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            To(t, duration, () =>
            {
                var s = t.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                var pts = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    float k = (fadeOut ? 1 - (float)i / n : 1) * (i % 2 == 0 ? 1 : -1), r = randomness / 180f;
                    pts[i] = Vector3.Scale(strength, new Vector3(k * (1 - r * Random.value), k * (1 - r * Random.value), k * (1 - r * Random.value)));
                }
                return f =>
                {
                    float x = f * n; int i = Math.Min((int)x, n - 1);
                    t.localPosition = Snap(s + Vector3.Lerp(pts[i], pts[i + 1], x - i), snapping);
                };
            });

        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration) =>
            To(t, duration, () =>
            {
                var s = t.rotation;
                var d = towards - t.position;
                var e = Quaternion.Euler(-(float)(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
                if (s.x * e.x + s.y * e.y + s.z * e.z + s.w * e.w < 0) e = new Quaternion(-e.x, -e.y, -e.z, -e.w);
                return f =>
                {
                    var q = new Quaternion(LerpUnclamped(s.x, e.x, f), LerpUnclamped(s.y, e.y, f), LerpUnclamped(s.z, e.z, f), LerpUnclamped(s.w, e.w, f));
                    float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                    t.rotation = new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
                };
            });

        /// <summary>numJumps parabolic hops of height jumpPower from the start position to endValue.</summary>
        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            new Sequence(t).Append(To(t, duration, () =>
            {
                var s = t.position;
                return f =>
                {
                    float g = f * numJumps % 1f;
                    if (f >= 1) g = 0;
                    t.position = Snap(Vector3.Lerp(s, endValue, f) + Vector3.up * (jumpPower * 4 * g * (1 - g)), snapping);
                };
            }));
    }
}
