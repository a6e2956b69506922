// Stand-in for the DOTween plug-in (DG.Tweening): moves and shakes of a transform, run on the engine
// stand-in's frames in scaled time. A move ends at its target; a shake leaves the object where it was.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            Engine.Tween(0, duration, k => target.localPosition.x = from + (endValue - from) * k);
        }
        public static void DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            Engine.Tween(0, duration, k => target.localPosition.y = from + (endValue - from) * k);
        }
        public static void DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            Engine.Tween(0, duration, k => { Vector3 p = target.position; p.y = from + (endValue - from) * k; target.position = p; });
        }
        public static void DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 offset = Vector3.zero;
            Engine.Tween(0, duration, k =>
            {
                float s = strength * (1 - k);
                Vector3 next = new Vector3(Random.Range(-s, s), Random.Range(-s, s), 0);
                target.localPosition = target.localPosition + next - offset;
                offset = next;
            });
        }
        // The transform stand-in has no rotation, so a rotation shake has nothing to move.
        public static void DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness) { }
    }
}
