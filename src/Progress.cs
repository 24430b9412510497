/*
 * Tracks chapter progress under keys of the form world-chapter. Status reads come from an
 * in-memory dictionary that loadAll leaves empty, while saveChapterStatus and ChapterIsDone use
 * PlayerPrefs, where 1 marks a chapter whose card was saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct ChapterStatus
{
	public static string Fresh = "fresh";
	public static string Done = "done";
	public static string Card = "card";
}

public class Progress : MonoBehaviour
{
	public static Dictionary<string, string> all = loadAll();

	public static Dictionary<string, string> loadAll()
	{
		var dict = new Dictionary<string, string>();
		
		return dict;
	}

	public static void saveProgress()
	{
	}

	/// <summary>
	/// The world index is shown 1-based and the chapter index as given: (0, 4) gives "1-4".
	/// </summary>
	public static string chapterString(int worldIdx, int chapterIdx)
	{
		return (worldIdx + 1).ToString() + "-" + chapterIdx.ToString();
	}

	public static string readChapterStatus(int worldIdx, int chapterIdx)
	{
		var str = chapterString(worldIdx, chapterIdx);
		if (all.ContainsKey(str)) { return all[str]; }
		return ChapterStatus.Fresh;
	}

	public static bool chapterCardCollected(int worldIdx, int chapterIdx)
	{
		var str = chapterString(worldIdx, chapterIdx);
		if (all.ContainsKey(str)) { return all[str] == ChapterStatus.Card; }
		return false;
	}

	public static void saveChapterStatus(int worldIdx, int chapterIdx, string status) {
		// Only the card status writes anything; the early return avoids a redundant Save when 1 is
		// already stored.
		if (status == ChapterStatus.Card) {
			string key = chapterString(worldIdx, chapterIdx);
			if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 1) { return; }

			PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool ChapterIsDone(int worldIdx, int chapterIdx)
	{
		var str = chapterString(worldIdx, chapterIdx);
		if (PlayerPrefs.HasKey(str)) {
			// True only for a stored 1, which only a saved card status writes.
			return PlayerPrefs.GetInt(str) == 1;
		}
		return false;
	}
}
