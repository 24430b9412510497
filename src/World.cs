/*
 * Holds the worlds read from the "world" data file and the selected index, saved in PlayerPrefs
 * under "World.idx". Static fields initialise in textual order, so all exists before idx is read;
 * the stored index is not checked against the list length. Block sprites for the selected world go
 * into blockImages for random picks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class World
{
	public static World[] all = LoadAll();
	public static int idx = LoadIdx();

	public string Id = string.Empty;

	public string bgId = "bg1";
	public string dropPrefix = "drop1";
	public string blockPrefix = "block1";

	public string musicId = string.Empty;
	public string chapterPrefix = string.Empty;

	public static World[] LoadAll()
	{
		var list = new List<World>();

		if (!Data.all.ContainsKey("world")) { return list.ToArray(); }

		FileContent fileContent = Data.all["world"];

		foreach (var Id in fileContent.Ids) {
			var dict = fileContent.lineDict[Id];
			if (dict == null) { continue; }

			var world = new World();

			world.Id = Id;

			world.bgId = dict["bgId"] ?? string.Empty;
			world.dropPrefix = dict["dropPrefix"] ?? string.Empty;
			world.blockPrefix = dict["blockPrefix"] ?? string.Empty;

			world.musicId = dict["musicId"] ?? string.Empty;
			world.chapterPrefix = dict["chapterPrefix"] ?? string.Empty;

			list.Add(world);
		}
		return list.ToArray();
	}

	private static int LoadIdx()
	{
		if (PlayerPrefs.HasKey("World.idx")) {
			return PlayerPrefs.GetInt("World.idx");
		} else {
			return 0;
		}
	}

	public static List<Sprite> blockImages = new List<Sprite>();

	public static Sprite empty = Resources.Load<Sprite>("Sprites/Bg/empty");

	public static void loadBlockImages()
	{
		blockImages.Clear();

		var prefix = all[idx].blockPrefix ?? string.Empty;

		// Probes suffixes 0 to 19, e.g. prefix "block1" tries "block10" to "block119"; missing
		// ones are skipped, so the list holds only found sprites.
		for (var i = 0; i < 20; i++) {
			var imagePath = "Sprites/World/" + prefix + i.ToString();
			if (Resources.Load(imagePath, typeof(Sprite))) {
				blockImages.Add(Resources.Load<Sprite>(imagePath));
			}
		}
	}

	public static Sprite RandomImage()
	{
		var list = blockImages.ToArray();
		// Needs at least one sprite loaded: with none, Range(0, 0) returns 0 and indexing the
		// empty array throws.
		var v = UnityEngine.Random.Range(0, list.Length);
		return list[v];
	}

	public static World Now() { return all[idx]; }

	public static void NextWorld()
	{
		// Wraps around: with three worlds, index 2 goes back to 0.
		if (idx < all.Length - 1) {
			idx++;
		} else {
			idx = 0;
		}
		PlayerPrefs.SetInt("World.idx", idx);
		PlayerPrefs.Save();
	}

	public static void changeTo(int newIdx)
	{
		// Clamps instead of wrapping: with three worlds, 5 becomes 2 and -1 becomes 0.
		if (newIdx < 0) {
			idx = 0;
		} else if (newIdx > all.Length - 1) {
			idx = all.Length - 1;
		} else {
			idx = newIdx;
		}
		PlayerPrefs.SetInt("World.idx", idx);
		PlayerPrefs.Save();
	}
}
