/*
 * Holds a world index, a position index and a done flag, which update sets.
 */
using UnityEngine;

public class ChapterButton : MonoBehaviour {
	public int worldIdx;
	public bool done = false;
	public int idx = 1;
	public void update(bool done) {
		this.done = done;
	}
}
