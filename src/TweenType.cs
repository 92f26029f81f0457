/*
 * Names the tween kinds: position, rotation and alpha.
 */
using UnityEngine;

public enum TweenType {
	TweenPosition,
	TweenRotation,
	TweenAlpha
}
