/*
 * Static level control. It loads the current chapter, advances chapters, detects the last level,
 * builds a display name, and resets shared gameplay state before reloading.
 */
using UnityEngine;

public class Level
{
	public static void loadLevel()
	{
		World.loadBlockImages();

		Chapter.loadChapter();
	}

	public static void nextLevel()
	{
		Chapter.nextChapter();
	}

	public static bool isFinalLevel()
	{
		string prefix = World.Now().chapterPrefix;

		var curIdx = Chapter.idx;
		var nextName = prefix + (curIdx + 1).ToString();

		// The level is final only in the last world when no file exists for the next chapter. At
		// chapter index 3 it checks for prefix+"4" under Data/Chapter/prefix.
		if (World.idx == World.all.Length - 1
			&& !ReadFile.Exist("Data/Chapter/" + prefix + "/" + nextName)) {
			return true;
		}
		return false;
	}

	public static string curName()
	{
		// The world is one-based and the chapter index is raw, so world idx 0 at chapter 2 gives
		// "1+2".
		return (World.idx + 1).ToString() + "+" + Chapter.idx.ToString();
	}

	public static void Reset()
	{
		GoddessStatus.directionBtnIsDown = false;
		GoddessStatus.isTeleporting = false;
		GoddessStatus.xSpeed = 0f;

		GoddessSize.now = GoddessSizeEnum.normal;
		Gravity.now = GravityEnum.normal;

		Coin.clear();

		Bag.clear();

		loadLevel();

		// Runs after the load, so the next Puzzle.of call rebuilds each puzzle from data and
		// re-draws its random parameters.
		Puzzle.clear();
	}

	public static int ChapterCountPerWorld = 9;
}
