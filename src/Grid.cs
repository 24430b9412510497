/*
 * Describes a 10-by-10 index window at a coordinate, flagged as an x grid or a y grid by the
 * entity type. The window's lower corner is parsed from the entity detail, and xIdxs/yIdxs list
 * the covered indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Grid
{
	public Coor coor = Coor.Zero();

	public int minX = 0;
	public int maxX = 9;
	public int minY = 0;
	public int maxY = 9;

	public bool isXGrid = false;
	public bool isYGrid = false;

	public Grid(Coor coor, EntityInfo info)
	{
		this.coor = coor;

		if (info.type == EntityType.xGrid) { isXGrid = true; }
		if (info.type == EntityType.yGrid) { isYGrid = true; }

		// A detail of "3^5" sets minX 3 and minY 5, so the span runs to 12 and 14. Any other part
		// count keeps 0..9. int.Parse throws on a non-numeric part.
		var strArray = info.detail.Split('^');
		if (strArray.Length == 2) {
			this.minX = int.Parse(strArray[0]);
			this.minY = int.Parse(strArray[1]);
			this.maxX = this.minX + 9;
			this.maxY = this.minY + 9;
		}
	}

	/// <summary>
	/// Inclusive on both ends, so the default window yields ten indices, 0 through 9.
	/// </summary>
	public int[] xIdxs()
	{
		var list = new List<int>();
		for (var i = minX; i <= maxX; i++) { list.Add(i); }
		return list.ToArray();
	}

	public int[] yIdxs()
	{
		var list = new List<int>();
		for (var i = minY; i <= maxY; i++) { list.Add(i); }
		return list.ToArray();
	}
}
