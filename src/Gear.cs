/*
 * GearType holds the string tags that name gear kinds, and Gear is one interactive puzzle element
 * tagged with one of them. What a gear does when used is the delegate installed through setBlock,
 * and operate only invokes that delegate. Its display and state fields (imageId, locked, value,
 * board, item) are written by the puzzle that owns the gear.
 */
using UnityEngine;
using UnityEngine.Events;

public struct GearType
{
	public static string lever = "lever";
	public static string board = "board";
	public static string noneBlockBoard = "noneBlockBoard";

	public static string Lock = "lock";
	public static string diodeLeft = "diodeLeft";
	public static string diodeRight = "diodeRight";
	public static string diodeUp = "diodeUp";
	public static string diodeDown = "diodeDown";
	public static string dx = "dx";
	public static string dy = "dy";
	public static string slot = "slot";
	public static string fixedSlot = "fixedSlot";
	public static string emptySlot = "emptySlot";
	public static string door = "door";
	public static string teleporter = "teleporter";

	/// <summary>
	/// Only a lock, the four diodes, dx and dy return true. Levers, boards, slots, doors and
	/// teleporters return false. The match is on string value, so any equal string counts.
	/// </summary>
	public static bool isDevice(string type)
	{
		if (type == Lock) { return true; }
		if (type == diodeLeft) { return true; }
		if (type == diodeRight) { return true; }
		if (type == diodeUp) { return true; }
		if (type == diodeDown) { return true; }
		if (type == dx) { return true; }
		if (type == dy) { return true; }
		return false;
	}
}

public class Gear
{
	public string Id = string.Empty;
	public string type = GearType.lever;
	public string paramId = "a";
	public string imageId = string.Empty;
	public int digitIdx;
	public int value;
	public bool locked = true;
	public Board board = new Board();
	/// <summary>
	/// A no-op default lets operate be called before setBlock without a null delegate.
	/// </summary>
	public UnityAction block = () => { return; };
	public Item item;

	public void setBlock(UnityAction block)
	{
		this.block = block;
	}

	public void operate()
	{
		block();
	}
}
