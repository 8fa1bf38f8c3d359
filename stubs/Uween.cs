// Stand-in for Uween (the tween plug-in): Tween runs a value from 0 to 1 over its duration, TweenVec2
// tweens a Vector2 value, and the standard easing curves (t: time, b: start, c: change, d: duration).
using System;
using UnityEngine;

public delegate float Easings(float t, float b, float c, float d);

/// <summary>
/// Progress here is plain elapsed over duration, and this stub has no easing, delay or completion
/// callback. Uween's tweens can take an easing curve, a delay and a callback to run when they
/// finish.
/// </summary>
public abstract class Tween : MonoBehaviour
{
	public float duration;
	internal float elapsed;

	protected void Update()
	{
		elapsed += Time.deltaTime;
		UpdateValue(duration <= 0 ? 1 : Mathf.Min(1, elapsed / duration));
		if (elapsed >= duration) enabled = false;
	}

	protected abstract void UpdateValue(float t);
}

public abstract class TweenVec2 : Tween
{
	public Vector2 from, to;
	public abstract Vector2 value { get; set; }

	public static T Add<T>(GameObject g, float duration, Vector2 to) where T : TweenVec2, new()
	{
		T t = g.GetComponent<T>() ?? g.AddComponent<T>();
		t.duration = duration;
		t.elapsed = 0;
		t.from = t.value;
		t.to = to;
		t.enabled = true;
		return t;
	}

	protected static G Add<G>(GameObject g, float duration, float v1, float v2) where G : TweenVec2, new() => Add<G>(g, duration, new Vector2(v1, v2));

	protected override void UpdateValue(float t) => value = Vector2.Lerp(from, to, t);
}

public interface ICurve
{
	static abstract float F(float x);
}

public abstract class Curve<T> where T : ICurve
{
	public static float EaseIn(float t, float b, float c, float d) => c * T.F(t / d) + b;
	public static float EaseOut(float t, float b, float c, float d) => c * (1 - T.F(1 - t / d)) + b;
	public static float EaseInOut(float t, float b, float c, float d) => t < d / 2 ? EaseIn(t * 2, b, c / 2, d) : EaseOut(t * 2 - d, b + c / 2, c / 2, d);
	public static float EaseOutIn(float t, float b, float c, float d) => t < d / 2 ? EaseOut(t * 2, b, c / 2, d) : EaseIn(t * 2 - d, b + c / 2, c / 2, d);
}

public class Linear
{
	public static float EaseNone(float t, float b, float c, float d) => c * t / d + b;
}

public class Back : Curve<Back>, ICurve { public static float F(float x) => x * x * (2.70158f * x - 1.70158f); }
public class Circular : Curve<Circular>, ICurve { public static float F(float x) => 1 - (float)Math.Sqrt(1 - x * x); }
public class Cubic : Curve<Cubic>, ICurve { public static float F(float x) => x * x * x; }
public class Exponential : Curve<Exponential>, ICurve { public static float F(float x) => x == 0 ? 0 : (float)Math.Pow(2, 10 * (x - 1)); }
public class Quadratic : Curve<Quadratic>, ICurve { public static float F(float x) => x * x; }
public class Quartic : Curve<Quartic>, ICurve { public static float F(float x) => x * x * x * x; }
public class Quintic : Curve<Quintic>, ICurve { public static float F(float x) => x * x * x * x * x; }
public class Sine : Curve<Sine>, ICurve { public static float F(float x) => 1 - (float)Math.Cos(x * Math.PI / 2); }

public class Elastic : Curve<Elastic>, ICurve
{
	public static float F(float x) => x == 0 || x == 1 ? x : -(float)(Math.Pow(2, 10 * (x - 1)) * Math.Sin((x - 1.075) * 2 * Math.PI / 0.3));
}

public class Bounce : Curve<Bounce>, ICurve
{
	public static float F(float x) => 1 - Out(1 - x);
	private static float Out(float x) => x < 1 / 2.75f ? 7.5625f * x * x
		: x < 2 / 2.75f ? 7.5625f * (x -= 1.5f / 2.75f) * x + 0.75f
		: x < 2.5f / 2.75f ? 7.5625f * (x -= 2.25f / 2.75f) * x + 0.9375f
		: 7.5625f * (x -= 2.625f / 2.75f) * x + 0.984375f;
}
