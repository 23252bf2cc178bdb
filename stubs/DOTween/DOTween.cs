// Stand-in: a small working replacement of DOTween (no registry serves it), written from its callers
// in src/. Float tweens advance each frame by the scaled Time.deltaTime, as DOTween's default update
// does, from a "[DOTween]" object that runs them; OutSine easing and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum LogBehaviour { Verbose }

	public enum Ease { Linear, OutSine }

	public class DOTween
	{
		static TweenRunner runner;

		public static DOTween Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) => new DOTween();

		public DOTween SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;

		public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			if (!runner)
				runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
			var tween = new Tween { setter = setter, start = getter(), end = endValue, duration = duration };
			runner.tweens.Add(tween);
			return tween;
		}
	}

	public class Tween
	{
		internal Action<float> setter;
		internal float start, end, duration;
		float elapsed;
		Ease ease;
		Action onComplete;

		public Tween SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tween OnComplete(Action action)
		{
			onComplete = action;
			return this;
		}

		// Sets the eased value; true once the tween has ended.
		internal bool Step(float deltaTime)
		{
			elapsed += deltaTime;
			float t = Math.Min(elapsed / duration, 1);
			setter(start + (end - start) * (ease == Ease.OutSine ? MathF.Sin(t * MathF.PI / 2) : t));
			if (t < 1)
				return false;
			onComplete?.Invoke();
			return true;
		}
	}

	class TweenRunner : MonoBehaviour
	{
		internal List<Tween> tweens = new List<Tween>();

		void Update() => tweens.RemoveAll(t => t.Step(Time.deltaTime));
	}
}
