/*
 * Adds a strict between test for floats; the bounds may come in either order and are themselves
 * excluded.
 */
using UnityEngine;

public static class Expandfloat {
	public static bool between(this float value, float value1, float value2) {
		float min = Mathf.Min (value1, value2);
		float max = Mathf.Max (value1, value2);
		return value > min && value < max;
	}
}
