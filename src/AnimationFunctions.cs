/// <summary>
/// Easing functions; t is the progress 0..1.
/// </summary>
public static class AnimationFunctions
{
	public static float easeInQuad(float start, float end, float value)
	{
		end -= start;
		return end * value * value + start;
	}

	public static float easeOutQuad(float start, float end, float value)
	{
		end -= start;
		// With start 0, end 10 and value 0.5: -10 * 0.5 * (-1.5) = 7.5, ahead of the linear 5.
		return -end * value * (value - 2) + start;
	}

	public static float easeInOutQuad(float start, float end, float value)
	{
		// Doubling lets each half run over 0..1. At 0.75 the value becomes 1.5, then 0.5 after the
		// decrement, which gives start + 0.875 * (end - start).
		value /= .5f;
		end -= start;
		if (value < 1) return end * 0.5f * value * value + start;
		value--;
		return -end * 0.5f * ((value) * (value - 2) - 1) + start;
	}
}
