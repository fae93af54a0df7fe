/*
 * Static easing curves for Vector3 and float, where b is the start value, c the total change, d
 * the duration (must not be zero) and t the elapsed time. The quadratic, cubic and back curves
 * give exactly b at t = 0 and b + c at t = d; the exponential ones miss one end by c/1024.
 */
using UnityEngine;


public class Easing {
	
	public static Vector3 QuadraticIn(Vector3 b, Vector3 c, float d, float t ) {
		t /= d;
		return c * t * t + b;
	}

	public static Vector3 QuadraticOut(Vector3 b, Vector3 c, float d, float t ) {
		t /= d;
		// Example: t/d = 0.5 gives -c * 0.5 * -1.5 = 0.75c, so three quarters of the change
		// happens in the first half.
		return -c * t * (t- 2) + b;
	}

	public static Vector3 QuadraticInOut(Vector3 b, Vector3 c, float d, float t ) {
		// t is rescaled to 0..2; the first half eases in, and after t-- the second half eases out,
		// both meeting at b + c/2 when t is 1.
		t /= d * 0.5f;
		
		if ( t < 1 ) {
			return c / 2 * t * t + b;
		}
	
		t--;
		return -c / 2 * (t * (t - 2) - 1) + b;
	}

	public static Vector3 CubicIn(Vector3 b, Vector3 c, float d, float t ) {
		t /= d;
		return c * t * t * t + b;
	}

	public static Vector3 CubicOut(Vector3 b, Vector3 c, float d, float t ) {
		t /= d;
		// Shifting t into -1..0 makes the cube run from -1 to 0, so the value rises fast and then
		// slows toward b + c.
		t--;
		
		return c * (t * t * t + 1) + b;
	}
	
	public static Vector3 CubicInOut(Vector3 b, Vector3 c, float d, float t ) {
		t /= d / 2;
		
		if ( t < 1 ) {
			return c / 2 * t * t * t + b;
		}
		
		// The second half maps t into -1..0, so it starts at b + c/2 and ends at b + c.
		t -= 2;
		
		return c / 2 * (t * t * t + 2) + b;
	}
	
	
	public static Vector3 ExponentialIn(Vector3 b, Vector3 c, float d, float t ) {
		// At t = 0 this gives 2^-10, so the curve starts c/1024 above b rather than exactly at b.
		return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
	}
	
	public static Vector3 ExponentialOut(Vector3 b, Vector3 c, float d, float t ) {
		return c * (-Mathf.Pow(2, -10 * t/d ) + 1) + b;
	}
	
	public static Vector3 ExponentialInOut(Vector3 b, Vector3 c, float d, float t ) {
		t /= d/2;
		
		if ( t < 1 ) {
			return c/2 * Mathf.Pow(2, 10 * (t - 1)) + b;
		}
		
		t--;
		
		return c/2 * (-Mathf.Pow(2, -10 * t) + 2) + b;
	}
	
	/// <summary>
	/// s sets how far the curve first dips below b before rising; s = 0 reduces it to CubicIn.
	/// </summary>
	public static Vector3 BackIn(Vector3 b, Vector3 c, float d, float t, float s) {
    	
		t /= d;
		return c*t*t*((s+1)*t - s) + b;
	}
	
	public static Vector3 BackOut(Vector3 b, Vector3 c, float d, float t, float s) {
    	// The mirror of BackIn: it overshoots b + c before settling, and s = 0 gives CubicOut.
    	t = t/d - 1;
		
		return c*(t*t*((s+1)*t + s) + 1) + b;
	}
	
	/// <summary>
	/// The float overloads repeat the Vector3 formulas term for term.
	/// </summary>
	public static float QuadraticIn(float b, float c, float d, float t ) {
		t /= d;
		return c * t * t + b;
	}

	public static float QuadraticOut(float b, float c, float d, float t ) {
		t /= d;
		return -c * t * (t- 2) + b;
	}

	public static float QuadraticInOut(float b, float c, float d, float t ) {
		t /= d * 0.5f;
		
		if ( t < 1 ) {
			return c / 2 * t * t + b;
		}
	
		t--;
		return -c / 2 * (t * (t - 2) - 1) + b;
	}

	public static float CubicIn(float b, float c, float d, float t ) {
		t /= d;
		return c * t * t * t + b;
	}

	public static float CubicOut(float b, float c, float d, float t ) {
		t /= d;
		t--;
		
		return c * (t * t * t + 1) + b;
	}
	
	public static float CubicInOut(float b, float c, float d, float t ) {
		t /= d / 2;
		
		if ( t < 1 ) {
			return c / 2 * t * t * t + b;
		}
		
		t -= 2;
		
		return c / 2 * (t * t * t + 2) + b;
	}
	
	
	public static float ExponentialIn(float b, float c, float d, float t ) {
		return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
	}
	
	public static float ExponentialOut(float b, float c, float d, float t ) {
		return c * (-Mathf.Pow(2, -10 * t/d ) + 1) + b;
	}
	
	public static float ExponentialInOut(float b, float c, float d, float t ) {
		t /= d/2;
		
		if ( t < 1 ) {
			return c/2 * Mathf.Pow(2, 10 * (t - 1)) + b;
		}
		
		t--;
		return c/2 * (-Mathf.Pow(2, -10 * t) + 2) + b;
	}
	
	public static float BackIn(float b, float c, float d, float t, float s) {
    	
		t /= d;
		return c*t*t*((s+1)*t - s) + b;
	}
	
	public static float BackOut(float b, float c, float d, float t, float s) {
    	t = t/d - 1;
		
		return c*(t*t*((s+1)*t + s) + 1) + b;
	}
}
