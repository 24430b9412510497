/*
 * Chapters with index 5 or lower are free in every world; worldIdx does not affect the result.
 */
using UnityEngine;

public class FullGame {
	
	public static bool LevelIsFree(int worldIdx, int chapterIdx){
		if (chapterIdx <= 5) {
			return true;
		} else {
			return false;
		}
	}

	public static bool CurLevelIsFree(){
		return LevelIsFree (World.idx, Chapter.idx);
	}

	public static bool on = false;
}
