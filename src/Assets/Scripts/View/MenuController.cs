/*
 * Fills the title sprite and the start text from Language in Start. Either the action key or a tap
 * shows the loading screen once and then loads LevelScene; changingScene makes every later tap do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject title;
    public GameObject startText;
    bool changingScene = false;

    void Start()
    {
        title.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Other/" + Language.TitleImageName);
        startText.GetComponent<Text>().text = Language.TapToStart;
    }

    void Update()
    {
        if (Key.Check(KeyType.Action)) { TapToStart(); }
    }

    public void TapToStart()
    {
        if (changingScene) { return; }
        changingScene = true;
        Loading.Show(gameObject, 0.01f, 1f, 0.05f, false, delegate
        {
            SceneManager.LoadScene("LevelScene");
        });
    }
}
