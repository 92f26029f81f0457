/*
 * Enumerates four levels named ZERO to THREE, with the values 0 to 3.
 */
using UnityEngine;

public enum OrbShieldCollideCant {
	ZERO,
	ONE,
	TWO,
	THREE
}
