using UnityEngine;

/// <summary>
/// From its Start, moves each tween from the current value (position, euler rotation, local scale,
/// the renderer's material alpha) to its tweenValue over totalTime along its Ease curve, and stops
/// on the end value.
/// </summary>
public class UnityTween : MonoBehaviour {

	public TweenPositionObject[] positions;
	public TweenRotationObject[] rotations;
	public TweenScaleObject[] scales;
	public TweenAlphaObject[] alphas;

	private float elapsedTime;

	void Start () {
		foreach (TweenPositionObject tween in positions ?? new TweenPositionObject[0]) {
			tween.startValue = transform.position;
		}
		foreach (TweenRotationObject tween in rotations ?? new TweenRotationObject[0]) {
			tween.startValue = transform.eulerAngles;
		}
		foreach (TweenScaleObject tween in scales ?? new TweenScaleObject[0]) {
			tween.startValue = transform.localScale;
		}
		foreach (TweenAlphaObject tween in alphas ?? new TweenAlphaObject[0]) {
			tween.startValue = renderer.material.color.a;
		}
	}

	void Update () {
		elapsedTime += Time.deltaTime;

		foreach (TweenPositionObject tween in positions ?? new TweenPositionObject[0]) {
			transform.position = tween.startValue + (tween.tweenValue - tween.startValue) * progress(tween);
		}
		foreach (TweenRotationObject tween in rotations ?? new TweenRotationObject[0]) {
			transform.eulerAngles = tween.startValue + (tween.tweenValue - tween.startValue) * progress(tween);
		}
		foreach (TweenScaleObject tween in scales ?? new TweenScaleObject[0]) {
			transform.localScale = tween.startValue + (tween.tweenValue - tween.startValue) * progress(tween);
		}
		foreach (TweenAlphaObject tween in alphas ?? new TweenAlphaObject[0]) {
			Color color = renderer.material.color;
			color.a = tween.startValue + (tween.tweenValue - tween.startValue) * progress(tween);
			renderer.material.color = color;
		}
	}

	/// <summary>
	/// The eased share of the change at this time: 0 at the start and exactly 1 from totalTime on.
	/// </summary>
	private float progress(BaseTweenObject tween) {
		if (tween.totalTime <= 0 || elapsedTime >= tween.totalTime) {
			return 1.0f;
		}
		return easeValue(tween.ease, elapsedTime / tween.totalTime);
	}

	/// <summary>
	/// After Linear the curves come in families of four: In, Out, InOut and OutIn. Out mirrors In,
	/// InOut plays In over the first half and Out over the second, OutIn the other way round.
	/// </summary>
	public static float easeValue(Ease ease, float t) {
		if (ease == Ease.Linear) {
			return t;
		}
		int family = ((int)ease - 1) / 4;
		switch (((int)ease - 1) % 4) {
		case 0:
			return easeIn(family, t);
		case 1:
			return 1.0f - easeIn(family, 1.0f - t);
		case 2:
			return t < 0.5f ? easeIn(family, t * 2.0f) * 0.5f : 1.0f - easeIn(family, 2.0f - t * 2.0f) * 0.5f;
		default:
			return t < 0.5f ? (1.0f - easeIn(family, 1.0f - t * 2.0f)) * 0.5f : 0.5f + easeIn(family, t * 2.0f - 1.0f) * 0.5f;
		}
	}

	/// <summary>
	/// Families in the order of Ease: Quad, Cubic, Quart, Quint, Sine, Expo, Circ, Elastic, Back,
	/// Bounce. Each returns 0 at t = 0 and 1 at t = 1.
	/// </summary>
	private static float easeIn(int family, float t) {
		switch (family) {
		case 0:
			return t * t;
		case 1:
			return t * t * t;
		case 2:
			return t * t * t * t;
		case 3:
			return t * t * t * t * t;
		case 4:
			return 1.0f - Mathf.Cos(t * Mathf.PI * 0.5f);
		case 5:
			return t <= 0 ? 0 : Mathf.Pow(2.0f, 10.0f * t - 10.0f);
		case 6:
			return 1.0f - Mathf.Sqrt(1.0f - t * t);
		case 7:
			if (t <= 0 || t >= 1) {
				return t <= 0 ? 0 : 1;
			}
			return -Mathf.Pow(2.0f, 10.0f * t - 10.0f) * Mathf.Sin((t * 10.0f - 10.75f) * (2.0f * Mathf.PI / 3.0f));
		case 8:
			const float overshoot = 1.70158f;
			return (overshoot + 1.0f) * t * t * t - overshoot * t * t;
		default:
			return 1.0f - bounceOut(1.0f - t);
		}
	}

	private static float bounceOut(float t) {
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1.0f / d) {
			return n * t * t;
		}
		if (t < 2.0f / d) {
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d) {
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
