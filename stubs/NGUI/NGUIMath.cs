// Stand-in for the NGUI UI library: NGUIMath, the spring helpers NGUI's movement uses.
using UnityEngine;

static public class NGUIMath {

	// Fraction of the way a spring of this strength covers in deltaTime, stepped per millisecond.
	static public float SpringLerp(float strength, float deltaTime) {
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = (int)System.Math.Round(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) {
			cumulative += (1f - cumulative) * deltaTime;
		}
		return cumulative;
	}

	static public Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) {
		return from + (to - from) * SpringLerp(strength, deltaTime);
	}

	// Moves by the velocity (60 fps units) while damping it, per millisecond; returns the offset.
	static public Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime) {
		if (deltaTime > 1f) deltaTime = 1f;
		float dampeningFactor = 1f - strength * 0.001f;
		int ms = (int)System.Math.Round(deltaTime * 1000f);
		Vector2 offset = Vector2.zero;
		for (int i = 0; i < ms; ++i) {
			offset += velocity * 0.06f;
			velocity *= dampeningFactor;
		}
		return offset;
	}
}
