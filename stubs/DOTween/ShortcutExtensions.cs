// Stand-in for DOTween (DG.Tweening): the shortcut extension methods the scripts call.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tween DOScaleX(this Transform target, float endValue, float duration)
        {
            return Tween.Float(target, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration);
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            return Tween.Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return Tween.Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Tween.Float(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        /// <summary>Fast takes the shortest way to the end angles, so a whole turn stays put;
        /// FastBeyond360 turns through the angles as given.</summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            if (mode == RotateMode.Fast)
            {
                Vector3 turn = endValue - target.localEulerAngles;
                endValue = target.localEulerAngles + new Vector3(Shortest(turn.x), Shortest(turn.y), Shortest(turn.z));
            }
            // This stub turns localEulerAngles, whereas DOTween's DORotate turns the world
            // rotation, which gives a different result under a rotated parent.
            return new Tween(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        static float Shortest(float degrees)
        {
            return ((degrees % 360f) + 540f) % 360f - 180f;
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            // DOTween clamps DOFillAmount's end value to the range 0 to 1, while this stub passes
            // it on unclamped.
            return Tween.Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        /// <summary>Sends the target's tweens back to where they started, paused.</summary>
        public static void DORewind(this Transform target)
        {
            foreach (Tween tween in DOTweenComponent.Get().tweens.Where(t => t.target == target && !t.killed)) tween.Rewind();
        }

        /// <summary>Stops the target's tweens, completing them when asked; returns how many.</summary>
        public static int DOKill(this Transform target, bool complete = false)
        {
            var running = DOTweenComponent.Get().tweens.Where(t => t.target == target && !t.killed).ToList();
            foreach (Tween tween in running)
            {
                if (complete) tween.Complete();
                else tween.killed = true;
            }
            return running.Count;
        }
    }
}
