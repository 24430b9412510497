/*
 * Plays the menus and chapters end to end, in the same way a player would. The language test
 * starts the built Example.dll as a separate process on its own prefs file. It feeds typed
 * commands on stdin and checks the printed output. The other tests drive scenes in-process through
 * Host, and several of them change PlayerPrefs or static settings that later tests read.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	static string RunHost(string input)
	{
		// Example.dll is looked for next to the test assembly.
		var dll = Path.Combine(Path.GetDirectoryName(typeof(Scenes).Assembly.Location), "Example.dll");
		var info = new ProcessStartInfo("dotnet", "\"" + dll + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		// The "-j2" suffix keeps this process's prefs apart from the in-process file that Host
		// uses.
		info.Environment["PLAYERPREFS_PATH"] = Host.prefsPath + "-j2";
		var process = Process.Start(info);
		process.StandardInput.Write(input);
		// Closing stdin ends the host's input, so it stops once every command has run.
		process.StandardInput.Close();
		// Standard output is read to the end before WaitForExit. Waiting first could block if the
		// pipe buffer filled.
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	[Fact]
	public void J2_FirstRunChoosesTheLanguageThenALaterRunSkipsIt()
	{
		// Deleting the prefs makes this run a first start, with no language saved yet.
		File.Delete(Host.prefsPath + "-j2");
		// Splitting on the menu scene line separates the output printed before the menu loads
		// (index 0) from the output printed after it (index 1).
		string[] first = RunHost("click Chinese Button\nshow\nwait 0.9\nshow bgm\nwait 0.2\nshow\nshow Title\n").Split("scene MenuScene\n");
		Assert.Contains("Canvas/Chinese Button/Text: 简体中文Ⓒ\nCanvas/English Button/Text: EnglishⒺ", first[0]);
		Assert.Contains("bgm (0, 0) clip Grass", first[0]);
		Assert.Equal("Canvas/Start Button/Text: 按回车键⏎开始\nTitle (0, 0) sprite titleCN\n", first[1]);
		Assert.Contains("Language.isChinese=1", File.ReadAllText(Host.prefsPath + "-j2"));

		string later = RunHost("show\nwait 1.1\nshow\n");
		// With the language saved, the second run goes from the start scene straight to the menu
		// and shows the Chinese prompt.
		Assert.Equal("scene StartScene\nscene MenuScene\nCanvas/Start Button/Text: 按回车键⏎开始\n", later);
		Host.ToMenu();
		Assert.True(Language.determined);
	}

	[Fact]
	public void J3_MenuShowsTitleAndPromptAndOpensTheLevels()
	{
		Host.ToMenu();
		Assert.Equal("MenuScene", Engine.activeScene);
		Assert.Equal("title", Host.Find("Title").GetComponent<Image>().sprite.name);
		Assert.Equal("Press ENTER Key ⏎ to Start", Host.Child("Start Button", "Text"));
		Host.Do("press Return", "wait 0.5");
		Assert.Equal("LevelScene", Engine.activeScene);
	}

	[Fact]
	public void J4_LevelSelectShowsStarsTrialGreyAndOpensTheHighlightedChapter()
	{
		// Marks 1-3 as done and starts the selection on chapter 1.
		PlayerPrefs.SetInt("1-3", 1);
		Chapter.changeTo(1);
		Host.ToLevelSelect();
		for (int i = 1; i <= 9; i++) {
			var button = Host.Find("Chapter Button " + i).transform;
			Assert.Equal("1-" + i, button.Find("Text").GetComponent<Text>().text);
			Assert.Equal(i == 3, button.Find("Done").gameObject.activeSelf);
			// Chapters above 5 are greyed out as trial chapters.
			Assert.Equal(i > 5, button.Find("Text").GetComponent<Text>().color == Color.gray);
		}
		Assert.NotNull(Host.Find("Chapter Button 1").transform.Find("Highlight"));
		// Right, right, left leaves the highlight on chapter 2.
		Host.Do("press RightArrow", "press RightArrow", "press LeftArrow");
		Assert.Null(Host.Find("Chapter Button 1").transform.Find("Highlight"));
		Assert.NotNull(Host.Find("Chapter Button 2").transform.Find("Highlight"));
		Host.Do("press Return", "wait 1.5");
		Assert.Equal("PlayScene", Engine.activeScene);
		Assert.Equal(2, Chapter.idx);
		Assert.Equal("1-2", Host.Text("Level Text"));
		Assert.Equal("Grass", Host.Find("bgm").GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void J5_SheRunsStopsAtWallsFallsStepsClimbsAndLeaps()
	{
		Host.Open(1);
		Assert.Equal(-3.075f, Host.Y, 0.02f);
		float x = Host.X;
		Host.Do("down A", "wait 0.1", "up A");
		Assert.True(Host.X < x);
		Host.Do("down D", "wait 1.5");
		x = Host.X;
		Host.Do("wait 0.3", "up D");
		// After 1.5 s she has reached a wall, so another 0.3 s with D held does not move her.
		Assert.Equal(x, Host.X, 0.001f);
		Assert.InRange(x, -7f, -6.3f);
		Host.Do("press Space", "wait 0.6");
		// Space on a one-unit step lifts her from -3.075 to -2.075.
		Assert.Equal(-2.075f, Host.Y, 0.02f);
		Host.Do("down D", "wait 1.5", "up D");
		Assert.InRange(Host.X, -3f, -2.3f);
		Host.Do("press Space", "wait 2");
		Assert.Equal(-0.075f, Host.Y, 0.02f);
		Host.Do("down D", "wait 1.2", "up D");
		Assert.Equal(-2.075f, Host.Y, 0.02f);
		Host.Do("press Space", "wait 2");
		Assert.Equal(-0.075f, Host.Y, 0.02f);
		Assert.InRange(Host.X, 4.9f, 5.5f);
		// Pressing and releasing A with no wait turns her around. The leap that follows must cover
		// 3.5 to 4 units at the same height.
		Host.Do("down A", "up A", "wait 0.2");
		x = Host.X;
		Host.Do("press Space", "wait 1");
		Assert.Equal(-0.075f, Host.Y, 0.02f);
		Assert.InRange(x - Host.X, 3.5f, 4f);
		x = Host.X;
		Platform.type = PlatformType.Xbox;
		// Platform.type is static, so it is restored in finally even when the move fails.
		try { Host.Do("down A", "wait 0.5", "up A"); } finally { Platform.type = PlatformType.Steam; }
		Assert.True(Host.X < x - 1f);

		// A climb that ends and waits: the next part of it starts at its first frame, not the waited ones.
		var view = Host.Goddess.GetComponent<GoddessView>();
		// The status is static and is set back to stand in finally, so later tests start standing.
		GoddessStatus.now = GoddessStatusEnum.busy;
		try {
			view.climb1();
			Host.Do("wait 1");
			view.climb2Positions = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 2) };
			view.climb2(0.4f);
			// 0.05 s is Math.Round(3) = 3 frames. Y still being at the first position, 0, shows
			// that the climb restarts from its first frame.
			Engine.Run(0.05f);
			Assert.Equal(0f, Host.Y, 0.001f);
		} finally { GoddessStatus.now = GoddessStatusEnum.stand; }
	}

	[Fact]
	public void J6_TouchedCoinsFlyToTheCounterWhichCountsUp()
	{
		Host.Open(1);
		Assert.Equal("2", Host.Child("Coin Count", "Text"));
		Assert.Null(Host.Find("Area0,0").transform.Find("Entity2,8"));
		var coin = Host.Find("Area0,0").transform.Find("Entity3,8").gameObject;
		Host.Do("down D", "wait 0.2", "up D");
		// A touched coin leaves its area straight away. It is destroyed within the next 0.2 s,
		// after which the Unity-style bool test on it reads false.
		Assert.Null(coin.transform.parent);
		Host.Do("wait 0.2");
		Assert.False(coin);
		Assert.Equal("4", Host.Child("Coin Count", "Text"));
	}

	[Fact]
	public void J10_FewerCoinsShowTheUndonePanelEnoughWinAndContinue()
	{
		// Clears chapter progress, in memory only, so 1-1 does not already count as done.
		PlayerPrefs.DeleteAll();
		Host.Open(1);
		Host.Do("down D", "wait 0.3", "up D", "press Space", "wait 0.6", "down D", "wait 0.5", "up D", "press Space", "wait 2",
			"down D", "wait 0.5", "up D", "press Space", "wait 1", "down D", "wait 0.6", "up D");
		Assert.Equal("18", Host.Child("Coin Count", "Text"));
		// Reaching the end with 18 of 20 coins shows the Undone panel, not the Win one. The panel
		// is gone a second later, and the chapter stays undone.
		Host.Do("press Space", "wait 0.6");
		Assert.True(Host.Find("Undone Button").activeSelf);
		Assert.Null(Host.Find("Win Button"));
		Host.Do("wait 1");
		Assert.Null(Host.Find("Undone Button"));
		Assert.False(Progress.ChapterIsDone(0, 1));

		// She goes back for the last coins, and the end then gives the Win panel and saves the
		// chapter as done.
		Host.Do("down A", "wait 1", "up A", "press D", "press Space", "wait 2", "down D", "wait 1", "up D");
		Assert.Equal("20", Host.Child("Coin Count", "Text"));
		Host.Do("press Space", "wait 1.5");
		Assert.Equal("Level Completed!", Host.Child("Win Button", "Text"));
		Assert.True(Progress.ChapterIsDone(0, 1));
		Host.Do("press Return", "wait 1.5");
		Assert.Equal("1-2", Host.Text("Level Text"));
	}

	[Fact]
	public void J11_PauseShowsThePanelAndResumesTogglesSoundRestartsAndExits()
	{
		Host.Open(2);
		// P pauses while D is still held, so she does not move until D is released.
		Host.Do("down D", "wait 0.1", "press P");
		float x = Host.X;
		Host.Do("wait 0.3", "up D");
		Assert.Equal(x, Host.X, 0.001f);
		Assert.Equal("1-2", Host.Child("Pause Panel", "Level Text"));
		Assert.Equal("Levers change the numbers\nuntil the lock opens.", Host.Child("Pause Panel", "Card/Text"));
		Assert.Equal("ExitⒺ", Host.Child("Pause Panel", "Exit Button/Text"));
		Host.Do("press M");
		// M toggles the sound. The cross and the saved Sound.on value follow each press.
		Assert.Equal("    ✕", Host.Child("Pause Panel", "Sound Button/Cross"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound.on"));
		Host.Do("press M");
		Assert.Equal("", Host.Child("Sound Button", "Cross"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound.on"));
		Host.Do("press Space", "wait 0.3");
		Assert.Null(Host.Find("Pause Panel"));

		// After the resume Host.Find no longer returns the panel, so it is reached through the
		// Canvas transform.
		var panel = Host.Find("Canvas").transform.Find("Pause Panel").gameObject;
		Host.Do("press P", "wait 0.3", "press R", "wait 1.5");
		// Restarting destroys the old panel but stays in PlayScene.
		Assert.False(panel);
		Assert.Equal("PlayScene", Engine.activeScene);
		Host.Do("press Escape", "wait 0.3", "press E", "wait 1.5");
		Assert.Equal("LevelScene", Engine.activeScene);
	}

	[Fact]
	public void J12_ZoomShowsTheWholeChapterAndBack()
	{
		Host.Open(1);
		var map = Host.Find("map").transform;
		float inScale = map.localScale.x;
		Host.Do("press Z", "wait 0.5");
		// 16/9 × 10/20 = 0.889, below 10/10 = 1, and × 0.9 gives 0.8. The zoomed map is also
		// centred at x = 0.
		Assert.Equal(Mathf.Min(16f / 9 * 10 / 20, 10f / 10) * 0.9f, map.localScale.x, 0.001f);
		Assert.Equal(0f, map.localPosition.x, 0.001f);
		Host.Do("press L", "wait 0.5");
		Assert.Equal(inScale, map.localScale.x, 0.001f);
	}

	[Fact]
	public void J13_TrialChaptersShowTheTrialMessageAndDoNothingElse()
	{
		Host.Open(6);
		float x = Host.X, y = Host.Y;
		Host.Do("press Space", "wait 0.5");
		Assert.Equal(Language.Trial, Host.Child("Trial Button", "Text"));
		// Chapter 6 is a trial chapter: Space only shows the trial text and leaves her position
		// and status unchanged.
		Assert.Equal(x, Host.X);
		Assert.Equal(y, Host.Y);
		Assert.Equal(GoddessStatusEnum.stand, GoddessStatus.now);
		Assert.False(FullGame.on);
	}
}
