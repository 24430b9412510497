/*
 * Lays out one WorldView per entry of World.all on this canvas and keeps one chapter highlighted,
 * starting from World.idx and Chapter.idx. Arrow keys move the highlight through MoveHighlight.
 * The action key confirms it through TapButton, which sets the chosen world and chapter, resets
 * the level, restarts the music and loads PlayScene behind the loading screen. Worlds count from 0
 * and chapters from 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Empty until Start fills it with one view per world.
    /// </summary>
    WorldView[] worldViews = new WorldView[0];
    int worldIdx;
    int chapterIdx;
    /// <summary>
    /// Set by the first TapButton and not cleared here, so only one scene change can start.
    /// </summary>
    bool changingScene = false;

    void Start()
    {
        worldViews = new WorldView[World.all.Length];
        for (int i = 0; i < World.all.Length; i++)
        {
            GameObject worldObj = new GameObject();
            worldObj.name = "World " + (i + 1).ToString();
            WorldView worldView = worldObj.AddComponent<WorldView>();
            worldView.canvas = gameObject;
            worldView.init(World.all[i], i);
            worldView.SetParent(gameObject);
            worldView.RescaleChapterButtons();
            worldViews[i] = worldView;
        }
        worldIdx = World.idx;
        chapterIdx = Chapter.idx;
        worldViews[worldIdx].SetHighlight(chapterIdx, true);
    }

    void Update()
    {
        if (Key.Check(KeyType.Left)) { MoveHighlight(0, -1); }
        if (Key.Check(KeyType.Right)) { MoveHighlight(0, 1); }
        if (Key.Check(KeyType.Up)) { MoveHighlight(-1, 0); }
        if (Key.Check(KeyType.Down)) { MoveHighlight(1, 0); }
        if (Key.Check(KeyType.Action)) { TapButton(worldIdx, chapterIdx); }
    }

    /// <summary>
    /// Left from chapter 1 of world 1 wraps to the last chapter of world 0. Right past the last
    /// chapter wraps to chapter 1 of the next world. Up or down keeps the chapter. A move beyond
    /// the first or last world leaves the highlight where it is.
    /// </summary>
    void MoveHighlight(int dWorld, int dChapter)
    {
        int newWorldIdx = worldIdx + dWorld;
        int newChapterIdx = chapterIdx + dChapter;
        if (newChapterIdx < 1)
        {
            newWorldIdx--;
            newChapterIdx = Level.ChapterCountPerWorld;
        }
        if (newChapterIdx > Level.ChapterCountPerWorld)
        {
            newWorldIdx++;
            newChapterIdx = 1;
        }
        if (newWorldIdx < 0 || newWorldIdx >= worldViews.Length) { return; }
        // The old highlight is cleared before the indices change, so just one chapter stays lit.
        worldViews[worldIdx].SetHighlight(chapterIdx, false);
        worldIdx = newWorldIdx;
        chapterIdx = newChapterIdx;
        worldViews[worldIdx].SetHighlight(chapterIdx, true);
    }

    /// <summary>
    /// The parameters shadow the fields, so a caller may pick any chapter, not only the highlighted
    /// one.
    /// </summary>
    public void TapButton(int worldIdx, int chapterIdx)
    {
        if (changingScene) { return; }
        changingScene = true;
        Sound.PlayButton();
        World.changeTo(worldIdx);
        Chapter.changeTo(chapterIdx);
        Level.Reset();
        // The music object is looked up by name; when there is none, the music step is skipped.
        GameObject bgmObject = GameObject.Find("bgm");
        BgmController bgm = (bgmObject != null) ? bgmObject.GetComponent<BgmController>() : null;
        if (bgm != null) { bgm.PlayMusic(); }
        Loading.Show(gameObject, 0.01f, 1f, 0.05f, false, delegate
        {
            SceneManager.LoadScene("PlayScene");
        });
    }
}
