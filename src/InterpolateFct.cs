/*
 * Interpol sends an Equations value to the easing function of the same name. Each function takes
 * the elapsed time t, start value b, total change c and duration d, and most first divide t by d.
 * Linear, and any value outside the enum, take the default branch. QuintEaseInOut has no enum
 * member, so it is reached only by a direct call. d must be non-zero: float division by zero gives
 * infinity or NaN rather than an exception.
 */
using UnityEngine;

/// <summary>
/// Easing equations in the time, start, change, duration form: t runs from 0 to d and the result
/// goes from b to b + c.
/// </summary>
public static class InterpolateFct
{
	public enum Equations
	{
		Linear,
		QuadEaseIn,
		QuadEaseOut,
		QuadEaseInOut,
		CubicEaseIn,
		CubicEaseOut,
		CubicEaseInOut,
		QuartEaseIn,
		SineEaseIn,
		SineEaseOut,
		ExpoEaseIn,
		ExpoEaseOut,
		CircEaseIn,
		ElasticEaseOut,
		ElasticEaseInOut,
		BounceEaseOut,
		BackEaseIn,
		BackEaseOut
	}

	public static float Interpol(Equations _eq, float t, float b, float c, float d)
	{
		switch (_eq)
		{
			case Equations.QuadEaseIn:       return QuadEaseIn(t, b, c, d);
			case Equations.QuadEaseOut:      return QuadEaseOut(t, b, c, d);
			case Equations.QuadEaseInOut:    return QuadEaseInOut(t, b, c, d);
			case Equations.CubicEaseIn:      return CubicEaseIn(t, b, c, d);
			case Equations.CubicEaseOut:     return CubicEaseOut(t, b, c, d);
			case Equations.CubicEaseInOut:   return CubicEaseInOut(t, b, c, d);
			case Equations.QuartEaseIn:      return QuartEaseIn(t, b, c, d);
			case Equations.SineEaseIn:       return SineEaseIn(t, b, c, d);
			case Equations.SineEaseOut:      return SineEaseOut(t, b, c, d);
			case Equations.ExpoEaseIn:       return ExpoEaseIn(t, b, c, d);
			case Equations.ExpoEaseOut:      return ExpoEaseOut(t, b, c, d);
			case Equations.CircEaseIn:       return CircEaseIn(t, b, c, d);
			case Equations.ElasticEaseOut:   return ElasticEaseOut(t, b, c, d);
			case Equations.ElasticEaseInOut: return ElasticEaseInOut(t, b, c, d);
			case Equations.BounceEaseOut:    return BounceEaseOut(t, b, c, d);
			case Equations.BackEaseIn:       return BackEaseIn(t, b, c, d);
			case Equations.BackEaseOut:      return BackEaseOut(t, b, c, d);
			default:                         return Linear(t, b, c, d);
		}
	}

	public static float Linear(float t, float b, float c, float d)
	{
		// Example: t = 1, b = 10, c = 20, d = 4 gives 20 * 1 / 4 + 10 = 15.
		return c * t / d + b;
	}

	public static float QuadEaseIn(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t + b;
	}

	public static float QuadEaseOut(float t, float b, float c, float d)
	{
		t /= d;
		// Example: t / d = 0.5, c = 20, b = 10 gives -20 * 0.5 * (-1.5) + 10 = 25, past the
		// halfway value, because this curve slows toward the end.
		return -c * t * (t - 2) + b;
	}

	public static float QuadEaseInOut(float t, float b, float c, float d)
	{
		// t is now counted in half-durations, from 0 to 2. The first half eases in over the first
		// c / 2.
		t /= d / 2;
		if (t < 1)
			return c / 2 * t * t + b;
		t -= 1;
		// After t -= 1, t runs from 0 to 1. At t = 0 this gives b + c / 2, meeting the first half;
		// at t = 1 it gives b + c.
		return -c / 2 * (t * (t - 2) - 1) + b;
	}

	public static float CubicEaseIn(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t * t + b;
	}

	public static float CubicEaseOut(float t, float b, float c, float d)
	{
		// Shifting t to the range -1 to 0 makes t³ + 1 run from 0 to 1.
		t = t / d - 1;
		return c * (t * t * t + 1) + b;
	}

	public static float CubicEaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1)
			return c / 2 * t * t * t + b;
		// t now runs from -1 to 0, so the result climbs from b + c / 2 to b + c.
		t -= 2;
		return c / 2 * (t * t * t + 2) + b;
	}

	public static float QuartEaseIn(float t, float b, float c, float d)
	{
		t /= d;
		return c * t * t * t * t + b;
	}

	public static float QuintEaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1)
			return c / 2 * t * t * t * t * t + b;
		t -= 2;
		return c / 2 * (t * t * t * t * t + 2) + b;
	}

	public static float SineEaseIn(float t, float b, float c, float d)
	{
		return -c * Mathf.Cos(t / d * (Mathf.PI / 2)) + c + b;
	}

	public static float SineEaseOut(float t, float b, float c, float d)
	{
		return c * Mathf.Sin(t / d * (Mathf.PI / 2)) + b;
	}

	public static float ExpoEaseIn(float t, float b, float c, float d)
	{
		// The formula alone would give b + c * 2^-10 at t = 0, about 0.001c too high, so the start
		// is returned exactly.
		return (t == 0) ? b : c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
	}

	public static float ExpoEaseOut(float t, float b, float c, float d)
	{
		// At t = d the formula leaves c * 2^-10 short of b + c, so the end is returned exactly.
		return (t == d) ? b + c : c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
	}

	public static float CircEaseIn(float t, float b, float c, float d)
	{
		t /= d;
		// If t / d falls outside -1 to 1, the square root gets a negative argument and Mathf.Sqrt
		// returns NaN.
		return -c * (Mathf.Sqrt(1 - t * t) - 1) + b;
	}

	public static float ElasticEaseOut(float t, float b, float c, float d)
	{
		if (t == 0)
			return b;
		t /= d;
		if (t == 1)
			return b + c;
		// The period is 0.3 of the duration. Shifting the phase by p / 4 puts the sine at -1 when
		// t is 0, so the curve starts at b.
		float p = d * 0.3f;
		float s = p / 4;
		return c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b;
	}

	public static float ElasticEaseInOut(float t, float b, float c, float d)
	{
		if (t == 0)
			return b;
		t /= d / 2;
		if (t == 2)
			return b + c;
		float p = d * (0.3f * 1.5f);
		float s = p / 4;
		t -= 1;
		// While t is negative (the first half), the oscillation grows toward the middle at half
		// amplitude. The second half mirrors it, decaying around b + c.
		if (t < 0)
			return -0.5f * (c * Mathf.Pow(2, 10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;
		return c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) * 0.5f + c + b;
	}

	public static float BounceEaseOut(float t, float b, float c, float d)
	{
		t /= d;
		// The curve is four parabolic arcs split at 1, 2 and 2.5 over 2.75. Each arc subtracts its
		// centre and adds a height (0.75, 0.9375, 0.984375) so the arcs touch. Example: at t = 1
		// the last arc gives 7.5625 * (0.125 / 2.75)² + 0.984375 = 1, so the end is b + c.
		if (t < (1 / 2.75f))
			return c * (7.5625f * t * t) + b;
		if (t < (2 / 2.75f))
		{
			t -= (1.5f / 2.75f);
			return c * (7.5625f * t * t + 0.75f) + b;
		}
		if (t < (2.5f / 2.75f))
		{
			t -= (2.25f / 2.75f);
			return c * (7.5625f * t * t + 0.9375f) + b;
		}
		t -= (2.625f / 2.75f);
		return c * (7.5625f * t * t + 0.984375f) + b;
	}

	public static float BackEaseIn(float t, float b, float c, float d)
	{
		// While t < s / (s + 1), about 0.63, the factor (s + 1)t - s is negative, so the value
		// dips below b before rising to b + c.
		const float s = 1.70158f;
		t /= d;
		return c * t * t * ((s + 1) * t - s) + b;
	}

	public static float BackEaseOut(float t, float b, float c, float d)
	{
		const float s = 1.70158f;
		// With t running from -1 to 0, the value overshoots past b + c and then settles back onto
		// it at t = d.
		t = t / d - 1;
		return c * (t * t * ((s + 1) * t + s) + 1) + b;
	}
}
