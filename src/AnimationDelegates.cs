/// <summary>
/// Callback types that take an AnimationRange, and an easing function that maps start, end and
/// value to a float.
/// </summary>
public delegate void AnimationOnceDelegate(AnimationRange animRange);
public delegate void AnimationLoopDelegate(AnimationRange animRange);
public delegate float AnimationFunction(float start, float end, float value);
