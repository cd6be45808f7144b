/*
 * Static easing curves used by JuiceboxHelper, with Vector3 and Vector4 overloads that share the
 * same formulas. Each curve takes elapsed time t, start b, total change c and duration d, and is
 * shaped to run from about b at t = 0 to about b + c at t = d. Shake is separate: a decaying sine
 * that returns a single offset.
 */
using UnityEngine;

public class JuiceboxTweens : MonoBehaviour {
    #region Shake tweens
    /// <summary>
    /// f sets both amplitude and frequency, and i damps it as (t + 2)^-i. Example: f = 100, i = 5
    /// gives 0 at t = 0 and about 100 / 32.4, roughly 3.09, at t = 0.005.
    /// </summary>
    public static float Shake(float t, float f, float i) {
		return f / Mathf.Pow(t + 2, i) * 
                   Mathf.Sin(f * Mathf.PI * t);
	}
	#endregion

    #region vector tweens
    /// <summary>
    /// Example: at t = d / 2 the result is b + c / 2.
    /// </summary>
    public static Vector3 Linear(float t, Vector3 b, Vector3 c, float d) {
        return c * t / d + b;
    }
	
    /// <summary>
    /// t is normalised to 0..1 and squared, so halfway gives b + 0.25c.
    /// </summary>
    public static Vector3 QuadraticIn(float t, Vector3 b, Vector3 c, float d) {
        t /= d;
        return ((c * t) * t + b);
    }
	
    /// <summary>
    /// Equals c(2t - t^2) on normalised t, so halfway already gives b + 0.75c.
    /// </summary>
    public static Vector3 QuadraticOut(float t, Vector3 b, Vector3 c, float d) {
        t /= d;
        return -c * t * (t - 2) + b;
    }
	
    /// <summary>
    /// t is scaled to 0..2; the first half is a quadratic ease-in to c / 2, the second its mirror,
    /// and both give b + c / 2 at the midpoint.
    /// </summary>
    public static Vector3 QuadraticInOut(float t, Vector3 b, Vector3 c, float d) {
        t /= d / 2;
        if (t < 1) return c / 2 * (t * t) + b;
        t--;
        return -c / 2 * ((t * (t - 2)) - 1) + b;
    }
	
    /// <summary>
    /// At t = 0 this gives b + c / 1024, not exactly b; at t = d it gives b + c.
    /// </summary>
    public static Vector3 ExponentialIn(float t, Vector3 b, Vector3 c, float d) {
        return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
    }
	
    /// <summary>
    /// At t = d this gives b + c * 1023 / 1024, just short of the target.
    /// </summary>
    public static Vector3 ExponentialOut(float t, Vector3 b, Vector3 c, float d) {
        return c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
    }
	
    /// <summary>
    /// Exponential ease-in for the first half and ease-out for the second, meeting at b + c / 2.
    /// </summary>
    public static Vector3 ExponentialInOut(float t, Vector3 b, Vector3 c, float d) {
        t /= d / 2;
        if (t < 1) return c / 2 * Mathf.Pow(2, 10 * (t - 1)) + b;
        t--;
        return c / 2 * (-Mathf.Pow(2, -10 * t) + 2) + b;
    }
	
    /// <summary>
    /// t is shifted to run from -1 to 0; the cubic gives 0 at -1 and 1 at 0, passing beyond 1 in
    /// between, and s sets how far.
    /// </summary>
    public static Vector3 OvershootOut(float t, Vector3 b, Vector3 c, float d) {
        float s = 1.70158f;
        float cTemp = ((t = t / d - 1) * t * ((s + 1) * t + s) + 1);
        return c * cTemp + b;
    }
	
    /// <summary>
    /// The factor (s + 1)t - s is negative for small t, so the value first dips below b before
    /// rising to b + c at t = d.
    /// </summary>
    public static Vector3 OvershootIn(float t, Vector3 b, Vector3 c, float d) {
        float s = 1.70158f;
        float tVal = (t = t / d) * t * ((s + 1) * t - s);
        return c * tVal + b;
    }
	
    /// <summary>
    /// s is a fresh local on each call, so each branch scales it once; the two halves meet at b + c
    /// / 2.
    /// </summary>
    public static Vector3 OvershootInOut(float t, Vector3 b, Vector3 c, float d) {
        float s = 1.70158f;
        if ((t = t / (d / 2)) < 1)
            return c / 2 * (t * t * (((s *= (1.525f)) + 1) * t - s)) + b;
        return c / 2 * ((t -= 2) * t * (((s *= (1.525f)) + 1) * t + s) + 2) + b;
    }
	
    /// <summary>
    /// Four parabolic segments over normalised t; the first reaches 1 at t = 1 / 2.75 because
    /// 7.5625 is 2.75 squared. In later segments t and t2 hold the same shifted value, so each term
    /// is a square with its minimum at 0.75, 0.9375 and 0.984375.
    /// </summary>
    public static Vector3 BounceOut(float t, Vector3 b, Vector3 c, float d) {
        if ((t /= d) < (1 / 2.75f))
            return c * (7.5625f * t * t) + b;
		
        if (t < 2 / 2.75f) {
            Vector3 cr = c;
            float ct = 7.5625f;
            float t2 = (t -= 1.5f / 2.75f);
            return cr * (ct * t * (t2) + .75f) + b;
        }
		
        if (t < 2.5 / 2.75) {
            Vector3 cr = c;
            float ct = 7.5625f;
            float t2 = (t -= 2.25f / 2.75f);
            return cr * (ct * t * (t2) + .9375f) + b;
        }
		
        Vector3 ct2 = c;
        float cv = 7.5625f;
        float t3 = (t -= 2.625f / 2.75f);
        return ct2 * (cv * t * (t3) + .984375f) + b;
    }
	
    /// <summary>
    /// Time-reversed mirror of BounceOut: evaluates it at d - t from zero and subtracts that from
    /// c.
    /// </summary>
    public static Vector3 BounceIn(float t, Vector3 b, Vector3 c, float d) {
        return c - BounceOut(d - t, new Vector3(0, 0, 0), c, d) + b;
    }
	
    /// <summary>
    /// First half is BounceIn at double speed scaled to c / 2; second half is BounceOut shifted to
    /// start at b + c / 2.
    /// </summary>
    public static Vector3 BounceInOut(float t, Vector3 b, Vector3 c, float d) {
        if (t < d / 2)
            return BounceIn(t * 2, new Vector3(0, 0, 0), c, d) * .5f + b;

        return BounceOut(t * 2 - d, new Vector3(0, 0, 0), c, d) * .5f + c * .5f + b;
    }
	
    /// <summary>
    /// The exact float comparison returns b + c only when t / d is exactly 1; otherwise the sine
    /// oscillates with period 0.3d under an envelope growing as 2^(10(t - 1)).
    /// </summary>
    public static Vector3 ElasticIn(float t, Vector3 b, Vector3 c, float d) {
        if ((t = t / d) == 1)
            return b + c;
		
        float p = d * .3f;
        float s = p / 4;
        Vector3 cr = c;
        float crp = Mathf.Pow(2, 10 * (t -= 1));
        float sin = Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p);
        return -(cr * crp * sin) + b;
    }
	
    /// <summary>
    /// Oscillation around b + c whose envelope shrinks as 2^(-10t), so early frames overshoot the
    /// target most.
    /// </summary>
    public static Vector3 ElasticOut(float t, Vector3 b, Vector3 c, float d) {
        if ((t = t / d) == 1)
            return b + c;
		
        float p = d * .3f;
        float s = p / 4;
        return c * (Mathf.Pow(2, -10 * t)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b;
    }
	
    /// <summary>
    /// t is scaled to 0..2 and the period widens to 0.45d; the first half grows like ElasticIn and
    /// the second decays like ElasticOut, each at half amplitude.
    /// </summary>
    public static Vector3 ElasticInOut(float t, Vector3 b, Vector3 c, float d) {
        if ((t = t / (d / 2)) == 2) return b + c;

		float p = d * (.3f * 1.5f);
		float s = p / 4;

		if (t < 1) {
			var cr = c;
			float crp = Mathf.Pow(2, 10 * (t -= 1));
			float sin = Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p);
			return -.5f * (cr * crp * sin) + b;
		}

		Vector3 crl = c;
		float crpl = Mathf.Pow(2, -10 * (t -= 1));
		float sinl = Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p);
		return crl * crpl * sinl * .5f + c + b;
    }
    #endregion
	
    #region vector4 tweens
    /// <summary>
    /// Vector4 overloads repeat the Vector3 formulas for the four color channels.
    /// </summary>
    public static Vector4 Linear(float t, Vector4 b, Vector4 c, float d) {
        return c * t / d + b;
    }
	
    /// <summary>
    /// Normalised t raised to the fifth power, so the value barely moves until late: halfway gives
    /// b + c / 32.
    /// </summary>
    public static Vector4 Bouncy(float t, Vector4 b, Vector4 c, float d) {
        t /= d;
        return c * t * t * t * t * t + b;
    }
	
    public static Vector4 QuadraticIn(float t, Vector4 b, Vector4 c, float d) {
        t /= d;
        return ((c * t) * t + b);
    }
	
    public static Vector4 QuadraticOut(float t, Vector4 b, Vector4 c, float d) {
        t /= d;
        return -c * t * (t - 2) + b;
    }
	
    public static Vector4 QuadraticInOut(float t, Vector4 b, Vector4 c, float d) {
        t /= d / 2;
        if (t < 1) return c / 2 * (t * t) + b;
        t--;
        return -c / 2 * ((t * (t - 2)) - 1) + b;
    }
	
    public static Vector4 ExponentialIn(float t, Vector4 b, Vector4 c, float d) {
        return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;
    }
	
    public static Vector4 ExponentialOut(float t, Vector4 b, Vector4 c, float d) {
        return c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
    }
	
    public static Vector4 ExponentialInOut(float t, Vector4 b, Vector4 c, float d) {
        t /= d / 2;
        if (t < 1) return c / 2 * Mathf.Pow(2, 10 * (t - 1)) + b;
        t--;
        return c / 2 * (-Mathf.Pow(2, -10 * t) + 2) + b;
    }
	
    public static Vector4 OvershootOut(float t, Vector4 b, Vector4 c, float d) {
        float s = 1.70158f;
        float cTemp = ((t = t / d - 1) * t * ((s + 1) * t + s) + 1);
        return c * cTemp + b;
    }
	
    public static Vector4 OvershootIn(float t, Vector4 b, Vector4 c, float d) {
        float s = 1.70158f;
        float tVal = (t = t / d) * t * ((s + 1) * t - s);
        return c * tVal + b;
    }
	
    public static Vector4 OvershootInOut(float t, Vector4 b, Vector4 c, float d) {
        float s = 1.70158f;
        if ((t = t / (d / 2)) < 1)
            return c / 2 * (t * t * (((s *= (1.525f)) + 1) * t - s)) + b;
        return c / 2 * ((t -= 2) * t * (((s *= (1.525f)) + 1) * t + s) + 2) + b;
    }
	
    /// <summary>
    /// Same segment constants as the Vector3 BounceOut, applied to all four channels.
    /// </summary>
    public static Vector4 BounceOut(float t, Vector4 b, Vector4 c, float d) {
        if ((t /= d) < (1 / 2.75f))
            return c * (7.5625f * t * t) + b;
		
        if (t < 2 / 2.75f) {
            Vector4 cr = c;
            float ct = 7.5625f;
            float t2 = (t -= 1.5f / 2.75f);
            return cr * (ct * t * (t2) + .75f) + b;
        }
		
        if (t < 2.5 / 2.75) {
            Vector4 cr = c;
            float ct = 7.5625f;
            float t2 = (t -= 2.25f / 2.75f);
            return cr * (ct * t * (t2) + .9375f) + b;
        }
		
        Vector4 ct2 = c;
        float cv = 7.5625f;
        float t3 = (t -= 2.625f / 2.75f);
        return ct2 * (cv * t * (t3) + .984375f) + b;
    }
	
    public static Vector4 BounceIn(float t, Vector4 b, Vector4 c, float d) {
        return c - BounceOut(d - t, new Vector4(0, 0, 0, 0), c, d) + b;
    }
	
    public static Vector4 BounceInOut(float t, Vector4 b, Vector4 c, float d) {
        if (t < d / 2)
            return BounceIn(t * 2, new Vector4(0, 0, 0, 0), c, d) * .5f + b;

        return BounceOut(t * 2 - d, new Vector4(0, 0, 0, 0), c, d) * .5f + c * .5f + b;
    }
	
    /// <summary>
    /// The exact-end shortcut needs t to equal d exactly.
    /// </summary>
    public static Vector4 ElasticIn(float t, Vector4 b, Vector4 c, float d) {
        if ((t = t / d) == 1)
            return b + c;
		
        float p = d * .3f;
        float s = p / 4;
        Vector4 cr = c;
        float crp = Mathf.Pow(2, 10 * (t -= 1));
        float sin = Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p);
        return -(cr * crp * sin) + b;
    }
	
    public static Vector4 ElasticOut(float t, Vector4 b, Vector4 c, float d) {
        if ((t = t / d) == 1)
            return b + c;
		
        float p = d * .3f;
        float s = p / 4;
        return c * (Mathf.Pow(2, -10 * t)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b;
    }
	
    /// <summary>
    /// The end shortcut triggers only when t equals d exactly, since t is first scaled to 0..2.
    /// </summary>
    public static Vector4 ElasticInOut(float t, Vector4 b, Vector4 c, float d) {
        if ((t = t / (d / 2)) == 2) return b + c;

		float p = d * (.3f * 1.5f);
		float s = p / 4;

		if (t < 1) {
			Vector4 cr = c;
			float crp = Mathf.Pow(2, 10 * (t -= 1));
			float sin = Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p);
			return -.5f * (cr * crp * sin) + b;
		}

		Vector4 crl = c;
		float crpl = Mathf.Pow(2, -10 * (t -= 1));
		float sinl = Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p);
		return crl * crpl * sinl * .5f + c + b;
    }
    #endregion
}
