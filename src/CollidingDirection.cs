/*
 * Left, right or none. The default value is LEFT, because NONE comes last.
 */
using UnityEngine;

public enum CollidingDirection{ 
	LEFT,
	RIGHT,
	NONE 
}
