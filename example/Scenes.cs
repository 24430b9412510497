// The host's scene builders: the objects, names, components and Button wirings that each scene's controller looks up.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Start = "StartScene";

	/// <summary>
	/// Must run before any scene loads. It fixes the platform, sets the screen size that Canvas
	/// reads, and maps each scene name to its builder.
	/// </summary>
	public static void Register()
	{
		Platform.type = PlatformType.Steam;
		Screen.width = 1280;
		Screen.height = 720;
		Engine.RegisterScene(Start, BuildStart);
		Engine.RegisterScene("MenuScene", BuildMenu);
		Engine.RegisterScene("LevelScene", BuildLevel);
		Engine.RegisterScene("PlayScene", BuildPlay);

		// The template stays inactive so that its Loading behaviour is not awoken.
		// RegisterResource also takes it out of the scene, so GameObject.Find does not see it and
		// scene loads do not destroy it.
		var loading = new GameObject("Loading Image");
		loading.SetActive(false);
		loading.AddComponent<Image>();
		loading.AddComponent<Loading>();
		Engine.RegisterResource("Prefabs/Loading Image", loading);
	}

	/// <summary>
	/// Parents without keeping the world position, so a new child sits at local (0, 0) of its
	/// parent. Components are added in the order given.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var obj = new GameObject(name);
		if (parent != null) { obj.transform.SetParent(parent, false); }
		foreach (var type in components) { obj.AddComponent(type); }
		return obj;
	}

	/// <summary>
	/// Each text string becomes a child with that name and a Text component. A null onClick leaves
	/// the button with no listener.
	/// </summary>
	static GameObject Button(string name, Transform parent, Action onClick, params string[] texts)
	{
		var obj = Make(name, parent, typeof(Image), typeof(Button));
		if (onClick != null) { obj.GetComponent<Button>().onClick.AddListener(() => onClick()); }
		foreach (var text in texts) { Make(text, obj.transform, typeof(Text)); }
		return obj;
	}

	/// <summary>
	/// The camera is tagged MainCamera so that Camera.main finds it. The canvas is sized to the
	/// screen, which is 1280 by 720 after Register.
	/// </summary>
	static GameObject Canvas()
	{
		Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		var canvas = Make("Canvas", null);
		canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		return canvas;
	}

	/// <summary>
	/// Returns the same object, so it can wrap a Make or Button call.
	/// </summary>
	static GameObject Hidden(GameObject obj)
	{
		obj.SetActive(false);
		return obj;
	}

	/// <summary>
	/// bgm stays inactive while its fields are filled in. The SetActive(true) at the end wakes it,
	/// so its Awake already sees bg, canvas, the sound source and both buttons.
	/// </summary>
	static void BuildStart()
	{
		var canvas = Canvas();
		var bg = Make("bg", canvas.transform, typeof(Image));
		var se = Make("SE Source", null, typeof(AudioSource));
		var bgmObj = Hidden(Make("bgm", null, typeof(AudioSource)));
		var bgm = bgmObj.AddComponent<BgmController>();
		bgm.bg = bg;
		bgm.canvas = canvas;
		bgm.SESourceObj = se;
		bgm.chineseButton = Button("Chinese Button", canvas.transform, bgm.ChooseChinese, "Text");
		bgm.englishButton = Button("English Button", canvas.transform, bgm.ChooseEnglish, "Text");
		bgmObj.SetActive(true);
	}

	static void BuildMenu()
	{
		var canvas = Canvas();
		// Added while the canvas is active, so any Awake runs before title and startText are set.
		// Both fields are in place by Start, which runs in the next frame.
		var menu = canvas.AddComponent<MenuController>();
		menu.title = Make("Title", canvas.transform, typeof(Image));
		var start = Button("Start Button", canvas.transform, menu.TapToStart, "Text");
		menu.startText = start.transform.Find("Text").gameObject;
	}

	static void BuildLevel()
	{
		Canvas().AddComponent<LevelController>();
	}

	static void BuildPlay()
	{
		var canvas = Canvas();
		// As in BuildMenu, the controller is awoken inside AddComponent, so the fields set below
		// are available only from Start on.
		var play = canvas.AddComponent<PlayController>();
		var ui = canvas.transform;
		play.background = Make("background", null, typeof(SpriteRenderer));
		play.drop1 = Make("drop1", null, typeof(DropView));
		play.drop2 = Make("drop2", null, typeof(DropView));
		play.map = Make("map", null, typeof(MapView));
		play.coin = Make("coin", null, typeof(View));

		// A button with no text whose click goes to TapScreenButton; no field keeps a reference to
		// it.
		Button("Screen Button", ui, play.TapScreenButton);
		play.pauseButton = Button("Pause Button", ui, play.Pause, "Text");
		play.leftButton = Make("Left Button", ui, typeof(Image));
		play.rightButton = Make("Right Button", ui, typeof(Image));
		play.actionButton = Button("Action Button", ui, play.TapAction);
		play.levelText = Make("Level Text", ui, typeof(Text));
		// Hidden at once. Its Text child is added separately because Coin Count is a plain Image,
		// not a Button.
		play.coinCount = Hidden(Make("Coin Count", ui, typeof(Image)));
		Make("Text", play.coinCount.transform, typeof(Text));
		play.xboxTips = Make("Xbox Tips", ui, typeof(Text));
		play.winButton = Hidden(Button("Win Button", ui, play.tapWin, "Text", "Continue Text"));
		play.undoneButton = Hidden(Button("Undone Button", ui, null));
		play.trialButton = Hidden(Button("Trial Button", ui, null, "Text"));

		// While the panel is inactive, neither GameObject.Find nor the show command reaches the
		// panel or anything built under it.
		var panel = play.pausePanel = Hidden(Make("Pause Panel", ui, typeof(Image)));
		Make("Level Text", panel.transform, typeof(Text));
		Button("Exit Button", panel.transform, play.Exit, "Text");
		Button("Restart Button", panel.transform, play.Restart, "Text");
		Button("Resume Button", panel.transform, play.Resume, "Text");
		Button("Sound Button", panel.transform, play.ToggleSound, "Text", "Cross");
		Make("Xbox Pause Info", panel.transform, typeof(Text));
		var card = Make("Card", panel.transform, typeof(Image));
		Make("Image", card.transform, typeof(Image));
		Make("Text", card.transform, typeof(Text));
	}
}
