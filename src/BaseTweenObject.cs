/// <summary>
/// What every tween on a UnityTween shares: its kind, its length in seconds and its curve.
/// </summary>
[System.Serializable]
public class BaseTweenObject {
	public TweenType tweenType;
	public float totalTime;
	public Ease ease;
}
