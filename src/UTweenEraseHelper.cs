/*
 * Translates a UTweenEaseType value into the matching Easings value from the easing classes. Each
 * of the ten curve families offers In, Out, InOut and OutIn, and Linear offers only EaseNone.
 */
using UnityEngine;

class UTweenEraseHelper
{
	/// <summary>
	/// Keeps no state: each call reads the named static member again.
	/// </summary>
	public static Easings GetEasings(UTweenEaseType type)
	{
		// Every case returns directly, so none falls through. The suffix of the enum name maps
		// onto the member name, for example BounceOutIn to Bounce.EaseOutIn and LinearNone to
		// Linear.EaseNone.
		switch (type) {
		case UTweenEaseType.LinearNone:
			return Linear.EaseNone;
		case UTweenEaseType.BackIn:
			return Back.EaseIn;
		case UTweenEaseType.BackInOut:
			return Back.EaseInOut;
		case UTweenEaseType.BackOut:
			return Back.EaseOut;
		case UTweenEaseType.BackOutIn:
			return Back.EaseOutIn;
		case UTweenEaseType.BounceIn:
			return Bounce.EaseIn;
		case UTweenEaseType.BounceInOut:
			return Bounce.EaseInOut;
		case UTweenEaseType.BounceOut:
			return Bounce.EaseOut;
		case UTweenEaseType.BounceOutIn:
			return Bounce.EaseOutIn;
		case UTweenEaseType.CircularIn:
			return Circular.EaseIn;
		case UTweenEaseType.CircularInOut:
			return Circular.EaseInOut;
		case UTweenEaseType.CircularOut:
			return Circular.EaseOut;
		case UTweenEaseType.CircularOutIn:
			return Circular.EaseOutIn;
		case UTweenEaseType.CubicIn:
			return Cubic.EaseIn;
		case UTweenEaseType.CubicInOut:
			return Cubic.EaseInOut;
		case UTweenEaseType.CubicOut:
			return Cubic.EaseOut;
		case UTweenEaseType.CubicOutIn:
			return Cubic.EaseOutIn;
		case UTweenEaseType.ElasticIn:
			return Elastic.EaseIn;
		case UTweenEaseType.ElasticInOut:
			return Elastic.EaseInOut;
		case UTweenEaseType.ElasticOut:
			return Elastic.EaseOut;
		case UTweenEaseType.ElasticOutIn:
			return Elastic.EaseOutIn;
		case UTweenEaseType.ExponentialIn:
			return Exponential.EaseIn;
		case UTweenEaseType.ExponentialInOut:
			return Exponential.EaseInOut;
		case UTweenEaseType.ExponentialOut:
			return Exponential.EaseOut;
		case UTweenEaseType.ExponentialOutIn:
			return Exponential.EaseOutIn;
		case UTweenEaseType.QuadraticIn:
			return Quadratic.EaseIn;
		case UTweenEaseType.QuadraticInOut:
			return Quadratic.EaseInOut;
		case UTweenEaseType.QuadraticOut:
			return Quadratic.EaseOut;
		case UTweenEaseType.QuadraticOutIn:
			return Quadratic.EaseOutIn;
		case UTweenEaseType.QuarticIn:
			return Quartic.EaseIn;
		case UTweenEaseType.QuarticInOut:
			return Quartic.EaseInOut;
		case UTweenEaseType.QuarticOut:
			return Quartic.EaseOut;
		case UTweenEaseType.QuarticOutIn:
			return Quartic.EaseOutIn;
		case UTweenEaseType.QuinticIn:
			return Quintic.EaseIn;
		case UTweenEaseType.QuinticInOut:
			return Quintic.EaseInOut;
		case UTweenEaseType.QuinticOut:
			return Quintic.EaseOut;
		case UTweenEaseType.QuinticOutIn:
			return Quintic.EaseOutIn;
		case UTweenEaseType.SineIn:
			return Sine.EaseIn;
		case UTweenEaseType.SineInOut:
			return Sine.EaseInOut;
		case UTweenEaseType.SineOut:
			return Sine.EaseOut;
		case UTweenEaseType.SineOutIn:
			return Sine.EaseOutIn;
		}
		// Reached for any value that no case names, such as an integer cast to UTweenEaseType, so
		// callers get null instead of an exception and must check it before use.
		return null;
	}
}
