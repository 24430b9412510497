/*
 * Static round state: now starts at 1 and max holds 3.
 */
using UnityEngine;

public class Round
{
	public static int now = 1;

	public static int max = 3;
}
