/*
 * Shared static movement state for the character. readyToRun holds only while standing or running,
 * and inAir counts busy the same as falling.
 */
using UnityEngine;

public class GoddessStatus
{
	public static GoddessStatusEnum now = GoddessStatusEnum.stand;

	public static bool changingSize = false;

	public static bool directionBtnIsDown = false;

	public static float xSpeed = 0f;
	public static float ySpeed = 0f;

	public static bool isTeleporting = false;

	public static bool readyToRun()
	{
		return now == GoddessStatusEnum.stand || now == GoddessStatusEnum.run;
	}

	public static bool inAir
	{
		get
		{
			if (now == GoddessStatusEnum.fall || now == GoddessStatusEnum.busy) { return true; }
			return false;
		}
	}
}
