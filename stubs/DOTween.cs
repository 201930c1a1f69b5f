// Stand-in for DOTween (DG.Tweening): the scale tween the customization menu plays, stepped by
// the player loop's frames like a coroutine.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        private float delay;
        private bool isIndependentUpdate;

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            this.isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>After the delay, moves the scale from where it then stands to the end value over the duration.</summary>
        internal IEnumerator Scale(Transform target, Vector3 endValue, float duration)
        {
            float elapsed = 0f;
            Vector3 startValue = target.localScale;
            while (elapsed < delay + duration)
            {
                yield return null;
                elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                if (elapsed <= delay)
                    startValue = target.localScale;
                else
                    target.localScale = Vector3.Lerp(startValue, endValue, (elapsed - delay) / duration);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var tweener = new Tweener();
            PlayerLoop.StartCoroutine(tweener.Scale(target, new Vector3(endValue, endValue, endValue), duration));
            return tweener;
        }
    }
}
