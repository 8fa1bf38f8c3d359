// Stand-in for DOTween (DG.Tweening), the tween plug-in: value tweens kept by an updater object
// that it makes for itself, advanced each frame by Time.deltaTime times DOTween.timeScale.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<T>();
	public delegate void DOSetter<T>(T value);
	public delegate void TweenCallback();
	public enum Ease { Linear, InSine, OutSine, InQuart }

	public class Tweener
	{
		internal object target = null;
		internal float duration, delay, elapsed;
		/// <summary>
		/// Ease defaults to Linear here, while DOTween's default ease is OutQuad, so in this stub a
		/// tween without SetEase moves at a steady rate.
		/// </summary>
		internal Ease ease;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;
		private bool begun;

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetTarget(object target) { this.target = target; return this; }
		public Tweener OnComplete(TweenCallback callback) { onComplete = callback; return this; }

		internal bool Advance(float dt)
		{
			elapsed += dt;
			if (elapsed < delay) return false;
			if (!begun) { begun = true; begin(); }
			float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
			apply(ease == Ease.InSine ? Sine.EaseIn(t, 0, 1, 1) : ease == Ease.OutSine ? Sine.EaseOut(t, 0, 1, 1) : ease == Ease.InQuart ? Quartic.EaseIn(t, 0, 1, 1) : t);
			if (t < 1) return false;
			onComplete?.Invoke();
			return true;
		}
	}

	public class DOTweenUpdater : MonoBehaviour
	{
		internal List<Tweener> tweens = new List<Tweener>();

		private void Update()
		{
			float dt = Time.deltaTime * DOTween.timeScale;
			foreach (Tweener t in tweens.ToArray())
				if (tweens.Contains(t) && t.Advance(dt)) tweens.Remove(t);
		}
	}

	public static class DOTween
	{
		public static float timeScale = 1;
		private static DOTweenUpdater updater;

		private static List<Tweener> Tweens
		{
			get
			{
				if (updater == null || updater.gameObject.destroyed) updater = new GameObject("[DOTween]").AddComponent<DOTweenUpdater>();
				return updater.tweens;
			}
		}

		private static Tweener Add<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
		{
			T from = default(T);
			Tweener t = new Tweener { duration = duration };
			t.begin = () => from = getter();
			t.apply = k => setter(lerp(from, end, k));
			Tweens.Add(t);
			return t;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float end, float duration) => Add(getter, setter, end, duration, (a, b, k) => a + (b - a) * k);
		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration) => Add(getter, setter, end, duration, Vector3.Lerp);
		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color end, float duration) => Add(getter, setter, end, duration, Color.Lerp);
		public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float end, float duration) =>
			Add(getter, setter, new Color(0, 0, 0, end), duration, (a, b, k) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * k));
		public static void Kill(object target) => Tweens.RemoveAll(t => t.target == target);
	}
}
