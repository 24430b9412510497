/*
 * Plays background music from one object kept across scene loads and, until a language is chosen,
 * offers Chinese and English by button or key. Every path ends in StartGame, which the
 * changingScene flag lets run only once: it starts the current world's track and loads the menu a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BgmController : MonoBehaviour
{
	public GameObject bg;
	public GameObject canvas;
	public GameObject SESourceObj;

	public GameObject chineseButton;
	public GameObject englishButton;

	private bool changingScene = false;
	private string curMusicId = string.Empty;
	private float canvasW = 100f;
	private float canvasH = 100f;

	private void Awake()
	{
		// Both objects survive the switch to the menu, so music keeps playing and
		// Sound.audioSource stays usable there.
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(SESourceObj);

		InitLanguageButtons();
	}

	private void InitLanguageButtons()
	{
		chineseButton.transform.Find("Text").GetComponent<Text>().text = Language.ChineseButtonString;
		englishButton.transform.Find("Text").GetComponent<Text>().text = Language.EnglishButtonString;
	
		chineseButton.SetActive(!Language.determined);
		englishButton.SetActive(!Language.determined);
	}

	private void Start()
	{
		// World index 0 loads "Sprites/Bg/bg1"; the index, not the world's bgId, picks the file.
		bg.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Bg/bg" + (World.idx + 1).ToString());
		Sound.audioSource = SESourceObj.GetComponent<AudioSource>();
		Sound.UpdateVolume();
		Sound.LoadSEs();
		OnRectTransformDimensionsChange();

		if (Language.determined) { StartGame(); }
	}

	private void Update()
	{
		UpdateKeyboardEvents();
	}

	private void UpdateKeyboardEvents()
	{
		if (Language.determined) { return; }
		if (Key.Check(KeyType.Chinese)) { ChooseChinese(); }
		if (Key.Check(KeyType.English)) { ChooseEnglish(); }
	}

	public void PlayMusic()
	{
		var musicId = World.all[World.idx].musicId ?? "Unity";
		// Skips reloading when the same track already plays, so it continues rather than
		// restarting.
		if (curMusicId == musicId) { return; }
		curMusicId = musicId;

		var audioSource = gameObject.GetComponent<AudioSource>();
		var audioClip = Resources.Load<AudioClip>("Audio/BGM/" + musicId);

		audioSource.clip = audioClip;
		audioSource.Play();
	}

	private void LoadMenu()
	{
		SceneManager.LoadScene("MenuScene");
	}

	private void OnRectTransformDimensionsChange()
	{
		resetCanvas();
		resetBackground();
	}

	private void resetCanvas()
	{
		var rect = canvas.GetComponent<RectTransform>();
		canvasW = rect.rect.width;
		canvasH = rect.rect.height;
	}

	private void resetBackground()
	{
		if (bg == null) { return; }

		// Makes the background a centred square of the longer canvas side, e.g. 1920x1080 gives
		// 1920x1920, covering the canvas in either orientation.
		float v = Mathf.Max(canvasW, canvasH);

		var rect = bg.GetComponent<RectTransform>();
		rect.anchorMin = new Vector2(0.5f, 0.5f);
		rect.anchorMax = new Vector2(0.5f, 0.5f);
		rect.sizeDelta = new Vector2(v, v);
	}

	public void ChooseChinese()
	{
		if (changingScene) { return; }

		Language.SetLanguage(true);
		DetermineLanguage();
	}

	public void ChooseEnglish()
	{
		if (changingScene) { return; }

		Language.SetLanguage(false);
		DetermineLanguage();
	}

	/// <summary>
	/// Has no changingScene check of its own; if called again, the click sound and
	/// Language.Determine rerun and only StartGame stops a second scene load.
	/// </summary>
	public void DetermineLanguage()
	{
		Sound.PlayButton();
		Language.Determine();
		StartGame();
	}

	private void StartGame()
	{
		if (changingScene) { return; }
		changingScene = true;

		PlayMusic();
		// Invoke finds LoadMenu by its name string, so renaming that method silently stops the
		// scene change.
		Invoke("LoadMenu", 1.0f);
	}
}
