/*
 * Global gravity direction: value is 1 when normal and -1 when reversed, for use as a sign, and
 * toggle flips between the two states.
 */
using UnityEngine;

public class Gravity
{
	public static GravityEnum now = GravityEnum.normal;

	public static float value { get { return now == GravityEnum.normal ? 1.0f : -1.0f; } }

	public static bool isNormal { get { return now == GravityEnum.normal; } }

	public static void toggle()
	{
		if (now == GravityEnum.normal) {
			now = GravityEnum.reversed;
		} else {
			now = GravityEnum.normal;
		}
	}
}
