// Stand-in for DOTween (DG.Tweening): there are no frames here, so Play() sets the tween's end value
// at once, then runs its OnComplete. Ease, delay and scramble mode change nothing.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuart
    }

    public enum ScrambleMode
    {
        Numerals
    }

    public class Tween
    {
        private readonly Action setEndValue;
        private Action onComplete;

        public Tween(Action setEndValue) => this.setEndValue = setEndValue;

        public Tween SetEase(Ease ease) => this;
        public Tween SetDelay(float delay) => this;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tween Play()
        {
            setEndValue();
            onComplete?.Invoke();
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScaleY(this Transform target, float endValue, float duration) =>
            new Tween(() => target.localScale = new Vector3(target.localScale.x, endValue, target.localScale.z));

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tween(() => target.position = endValue);

        // Play() finishes every tween at once, so none is left running to kill.
        public static int DOKill(this Component target, bool complete = false) => 0;

        public static Tween DOText(this Text target, string endValue, float duration, bool richTextEnabled,
            ScrambleMode scrambleMode) => new Tween(() => target.text = endValue);
    }
}
