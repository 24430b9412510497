/*
 * Maps the current static size setting to a scale factor: 0.5, 1 or 2, falling back to 1.
 */
using UnityEngine;

public class GoddessSize
{
	public static GoddessSizeEnum now = GoddessSizeEnum.normal;

	public static float value {
		get {
			switch (now) {
			case GoddessSizeEnum.small: return 0.5f;
			case GoddessSizeEnum.normal: return 1f;
			case GoddessSizeEnum.large: return 2f;
			default: return 1f;
			}
		}
	}
}
