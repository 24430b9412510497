/*
 * Global facing state. now is the only stored value, and every other member derives from it;
 * intValue gives 1 for right and -1 for left, so it can serve as a sign multiplier.
 */
using UnityEngine;

public class GoddessOrientation
{
	public static GoddessOrientationEnum now = GoddessOrientationEnum.right;

	public static bool isTurning = false;

	public static bool isRight { get { return now == GoddessOrientationEnum.right; } }
	public static bool isLeft { get { return !isRight; } }

	public static int intValue { get { return now == GoddessOrientationEnum.right ? 1 : -1; } }
	public static float value { get { return intValue * 1.0f; } }
}
