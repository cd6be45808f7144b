/// <summary>
/// Easing curves: ease-out, linear, then in, out and in-out forms of five curve families.
/// </summary>
public enum JuiceboxTween
{ 
    easeOut,
    linear,
    quadraticIn,
    quadraticOut,
    quadraticInOut,
    exponentialIn,
    exponentialOut,
    exponentialInOut,
    bounceIn,
    bounceOut,
    bounceInOut,
    overshootIn,
    overshootOut,
    overshootInOut,
    elasticIn,
    elasticOut,
    elasticInOut
}
