/// <summary>
/// Which property a tween animates: position, rotation, alpha or scale.
/// </summary>
public enum TweenType
{
    TweenPosition,
    TweenRotation,
    TweenAlpha,
    TweenScale
}
