// Drives the real scenes through the host's builders and commands, on a PlayerPrefs file of its own.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	/// <summary>
	/// A fresh file per run, so tests never share prefs with another run or a player.
	/// </summary>
	public static readonly string prefsPath = Path.Combine(Path.GetTempPath(), "gridie-tests-" + Guid.NewGuid().ToString("N"));

	[ModuleInitializer]
	internal static void Init()
	{
		// This is set first, before scenes register or any test reads PlayerPrefs.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
		Debug.logHandler = message => { };
		Scenes.Register();
	}

	// Runs typed host commands; fails on any exception the game threw meanwhile.
	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (var command in commands) { Program.Execute(command, output); }
		// Errors are checked once after the whole batch, so a failure does not say which command
		// caused it.
		Assert.Empty(Engine.errors);
		return output.ToString();
	}

	// A new start scene, left once running loadings finish, and the English choice: the menu.
	public static void ToMenu()
	{
		Engine.Run(1f);
		Engine.Reset();
		Engine.LoadScene(Scenes.Start);
		Do("press E", "wait 1.2");
	}

	public static void ToLevelSelect()
	{
		ToMenu();
		Do("press Return", "wait 1");
		Assert.Equal("LevelScene", Engine.activeScene);
	}

	public static void Open(int chapter)
	{
		ToLevelSelect();
		Do("click Chapter Button " + chapter, "wait 1.5");
		Assert.Equal("PlayScene", Engine.activeScene);
	}

	// Holds D or A, a frame at a time, until she reaches x.
	public static void Goto(float x)
	{
		bool right = X < x;
		Do(right ? "down D" : "down A");
		// The 600-frame cap stops a blocked walk. The 0.05 margin lets her stop just short of x.
		for (int i = 0; i < 600 && (right ? X < x - 0.05f : X > x + 0.05f); i++) { Engine.Frame(); }
		Do(right ? "up D" : "up A");
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	public static Transform Goddess { get { return Find("Goddess").transform; } }
	public static float X { get { return Goddess.localPosition.x; } }
	public static float Y { get { return Goddess.localPosition.y; } }
	public static string Child(string name, string path) { return Find(name).transform.Find(path).GetComponent<Text>().text; }
}
