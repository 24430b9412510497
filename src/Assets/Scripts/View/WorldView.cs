/*
 * Builds the chapter buttons for one world and keeps them in step with progress. init creates a UI
 * button for each chapter whose data asset exists. Each button holds a "Done" star, a "Text"
 * label, a black background image and a ChapterButton component that records its indices. Clicks
 * go to LevelController.TapButton on the canvas, and canvas is read only when the click happens.
 * updateChapterBtns refreshes the star and label colours from Progress and FullGame, SetParent
 * moves the buttons under a container, and SetHighlight adds or removes a highlight overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldView : MonoBehaviour
{
    public int idx;
    public string Id = string.Empty;
    public GameObject[] chapterBtnObjs;
    public GameObject canvas;

    public void init(World world, int idx)
    {
        Id = world.Id;
        this.idx = idx;
        initChapterBtns(world.chapterPrefix);
        updateChapterBtns();
    }

    void initChapterBtns(string chapterPrefix)
    {
        // Slot i-1 holds chapter i, which is 1-based. A chapter whose asset is missing gets no
        // button, and its slot stays unset.
        chapterBtnObjs = new GameObject[Level.ChapterCountPerWorld];
        for (int i = 1; i <= Level.ChapterCountPerWorld; i++)
        {
            string assetStr = chapterPrefix + i.ToString();
            // The loaded object converts to bool, which is true when the load returned a live
            // object. With prefix "w" and i = 3, the path is "Data/chapter/w/w3".
            bool result = Resources.Load("Data/chapter/" + chapterPrefix + "/" + assetStr);
            if (result == false)
            {
                continue;                
            }
            GameObject chapterBtnObj = new GameObject();
            chapterBtnObj.name = "Chapter Button " + i.ToString();
            chapterBtnObjs[i - 1] = chapterBtnObj;
            Button btn = chapterBtnObj.AddComponent<Button>();
            Navigation nav = new Navigation();
            nav.mode = Navigation.Mode.None;
            btn.navigation = nav;
            // A C# for-loop variable is shared by all iterations. Without this per-iteration copy,
            // every lambda would report the final value ChapterCountPerWorld + 1.
            int chapterIdx = i;
            btn.onClick.AddListener(() => { canvas.GetComponent<LevelController>().TapButton(idx, chapterIdx); });

            GameObject doneObj = new GameObject();
            doneObj.name = "Done";
            doneObj.transform.SetParent(chapterBtnObj.transform);
            Image doneImage = doneObj.AddComponent<Image>();
            doneImage.sprite = Resources.Load<Sprite>("Sprites/Other/star");
            RectTransform doneRect = doneObj.GetComponent<RectTransform>();
            // Anchors at -0.1 and 1.1 with a zero sizeDelta make the star reach 10% past each edge
            // of the button.
            doneRect.anchorMin = new Vector2(-0.1f, -0.1f);
            doneRect.anchorMax = new Vector2(1.1f, 1.1f);
            doneRect.sizeDelta = Vector2.zero;

            // The label reads "world-chapter", with the world shown 1-based. World idx 0, chapter
            // 2 gives "1-2". The child is named "Text", which updateChapterBtns looks up by that
            // name.
            Size.AddTextTo(chapterBtnObj, "Text", (idx + 1).ToString() + "-" + i.ToString(),
                Color.white, new Vector2(0, 0.31f), new Vector2(1, 0.65f));
            
            Image chapterImage = chapterBtnObj.AddComponent<Image>();
            chapterImage.sprite = Resources.Load<Sprite>("Sprites/Bg/whiteBg");
            chapterImage.color = Color.black;

            // The world and chapter numbers stored here are what updateChapterBtns reads back for
            // the Progress and FullGame checks.
            ChapterButton chapterButton = chapterBtnObj.AddComponent<ChapterButton>();
            chapterButton.idx = i;
            chapterButton.worldIdx = idx;
        }
    }

    public void SetParent(GameObject obj)
    {
        for (int j = 0; j < chapterBtnObjs.Length; j++)
        {
            chapterBtnObjs[j].transform.SetParent(obj.transform);
        }
    }

    public void RescaleChapterButtons()
    {
        for (int j = 0; j < chapterBtnObjs.Length; j++)
        {
            chapterBtnObjs[j].transform.localScale = Vector3.one;
        }
    }

    public void updateChapterBtns()
    {
        for (int j = 0; j < chapterBtnObjs.Length; j++)
        {
            GameObject chapterObj = chapterBtnObjs[j];
            ChapterButton chapterBtn = chapterObj.GetComponent<ChapterButton>();
            bool result = Progress.ChapterIsDone(chapterBtn.worldIdx, chapterBtn.idx);
            // These lookups depend on the exact child names "Done" and "Text" set in
            // initChapterBtns.
            GameObject doneObj = chapterObj.transform.Find("Done").gameObject;
            doneObj.SetActive(result);
            GameObject textObj = chapterObj.transform.Find("Text").gameObject;
            Text text = textObj.GetComponent<Text>();
            // A finished chapter shows the star, uses black text over it and shrinks the label to
            // 0.9 scale.
            text.color = result ? Color.black : Color.white;
            if (result) {
                text.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            }
            // In the limited game, a chapter that is not free turns gray, and this overrides the
            // colour chosen just above.
            if (FullGame.on == false && FullGame.LevelIsFree(chapterBtn.worldIdx, chapterBtn.idx) == false) {
                text.color = Color.gray;
            }
        }       
    }

    public void SetHighlight(int chapterIdx, bool highlight) {
        // chapterIdx is 1-based, matching ChapterButton.idx.
        if (chapterIdx - 1 < chapterBtnObjs.Length) {
            GameObject chapterBtnObj = chapterBtnObjs[chapterIdx - 1];
            if (highlight) {
                // Each call with highlight set to true adds another "Highlight" child. Each call
                // with false removes only the first one Find returns.
                GameObject highlightObj = new GameObject();
                highlightObj.name = "Highlight";

                Image image = highlightObj.AddComponent<Image>();
                // The overlay is parented before its anchors are set, so the zero-to-one anchors
                // stretch it over the whole button.
                image.transform.SetParent(chapterBtnObj.transform);
                image.sprite = Resources.Load<Sprite>("Sprites/Gear/highlight");

                RectTransform rect = highlightObj.GetComponent<RectTransform>();
                rect.localPosition = Vector3.zero;
                rect.localScale = Vector3.one;
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.one;
                rect.sizeDelta = Vector2.zero;
            }
            else {
                Transform highlightTransform = chapterBtnObj.transform.Find("Highlight");
                if (highlightTransform != null) {
                    Object.Destroy(highlightTransform.gameObject);
                }
            }
        }
    }

}
