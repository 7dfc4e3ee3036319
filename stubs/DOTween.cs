// Stand-in for DOTween (DG.Tweening), which no package registry serves: a small working replacement
// for the calls the game makes. A fade runs frame by frame on its image, starting on the next frame.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public class DOTween : IDOTweenInit
    {
        public static IDOTweenInit Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) => new DOTween();
        public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;
    }

    public class Tweener
    {
        internal TweenCallback onComplete;
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        /// <summary>Time scale is always 1 here, so scaled and unscaled time are the same.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate) => this;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            var tween = new Tweener();
            target.StartCoroutine(Fade(target, endValue, duration, tween));
            return tween;
        }

        static IEnumerator Fade(Image target, float endValue, float duration, Tweener tween)
        {
            float start = target.color.a, t = 0;
            do
            {
                yield return null;
                t += Time.deltaTime;
                target.color.a = Mathf.Lerp(start, endValue, t / duration);
            } while (t < duration);
            tween.onComplete?.Invoke();
        }
    }
}
