// The console host: starts the game at its start scene and reads typed commands, one a line (see README.md).
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Registration comes first because LoadScene builds nothing for a name that has no builder.
	/// </summary>
	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Scenes.Register();
		// Set before the first load so that the start scene's name is printed too.
		Engine.sceneLoaded = name => Console.WriteLine("scene " + name);
		Engine.LoadScene(Scenes.Start);
		string line;
		// Runs until the input ends, when ReadLine gives null.
		while ((line = Console.ReadLine()) != null) {
			Execute(line, Console.Out);
		}
	}

	public static void Execute(string line, TextWriter output)
	{
		// Splits into at most two parts, so "click Start Button" gives "click" and "Start Button",
		// and object names may contain spaces.
		var words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0]) {
		case "down": case "up": case "press":
			// Key names ignore case, so "space" parses to KeyCode.Space.
			if (!Enum.TryParse(arg, true, out KeyCode key)) { output.WriteLine("unknown key " + arg); return; }
			// press is down and then up in two separate frames, so one frame sees the key go down
			// and the next sees it go up. down alone leaves the key held until an up.
			if (words[0] != "up") { Engine.SetKey(key, true); Engine.Frame(); }
			if (words[0] != "down") { Engine.SetKey(key, false); Engine.Frame(); }
			break;
		case "wait":
			// Seconds become frames at 60 a second, so "wait 0.5" runs 30 frames. The invariant
			// culture keeps the dot as the decimal separator whatever the locale.
			Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "click":
			// The click runs inside a frame, after Start and before Update. Find skips inactive
			// objects, so a button on a hidden panel reports no active button.
			Engine.Frame(() => {
				var obj = GameObject.Find(arg);
				var button = obj == null ? null : obj.GetComponent<Button>();
				if (button == null) { output.WriteLine("no active button " + arg); return; }
				button.onClick.Invoke();
			});
			break;
		case "show":
			// With no argument, each active object that has text is printed with its slash path.
			// With a name, the tree under each active object of that name is printed.
			foreach (var root in Engine.rootObjects) {
				if (arg == string.Empty) { ShowTexts(root.transform, string.Empty, output); }
				else { ShowNamed(root.transform, arg, output); }
			}
			break;
		case "": case "#":
			break;
		default:
			// Any other word that starts with # is a comment and is skipped without output.
			if (!words[0].StartsWith("#")) { output.WriteLine("unknown command " + words[0]); }
			break;
		}
	}

	/// <summary>
	/// A UI Text wins over a TextMesh. An empty text counts as none, and null means the object
	/// shows no text.
	/// </summary>
	static string TextOf(GameObject obj)
	{
		var text = obj.GetComponent<Text>();
		if (text != null && text.text != string.Empty) { return text.text; }
		var mesh = obj.GetComponent<TextMesh>();
		if (mesh != null && mesh.text != string.Empty) { return mesh.text; }
		return null;
	}

	/// <summary>
	/// Escapes newlines so that each object takes exactly one output line.
	/// </summary>
	static string OneLine(string s) { return s.Replace("\n", "\\n"); }

	/// <summary>
	/// An inactive object hides its whole subtree. Paths join names with slashes, as in
	/// Canvas/Start Button/Text.
	/// </summary>
	static void ShowTexts(Transform t, string path, TextWriter output)
	{
		if (!t.gameObject.activeSelf) { return; }
		path += (path == string.Empty ? string.Empty : "/") + t.name;
		var text = TextOf(t.gameObject);
		if (text != null) { output.WriteLine(path + ": " + OneLine(text)); }
		for (int i = 0; i < t.childCount; i++) { ShowTexts(t.GetChild(i), path, output); }
	}

	static void ShowNamed(Transform t, string name, TextWriter output)
	{
		if (!t.gameObject.activeSelf) { return; }
		// A match prints its whole subtree, so matches nested inside it are not printed a second
		// time.
		if (t.name == name) { ShowTree(t, 0, output); return; }
		for (int i = 0; i < t.childCount; i++) { ShowNamed(t.GetChild(i), name, output); }
	}

	static void ShowTree(Transform t, int depth, TextWriter output)
	{
		if (!t.gameObject.activeSelf) { return; }
		var p = t.localPosition;
		string content = TextOf(t.gameObject);
		if (content == null) {
			var image = t.GetComponent<Image>();
			var sr = t.GetComponent<SpriteRenderer>();
			var sprite = image != null ? image.sprite : sr != null ? sr.sprite : null;
			content = sprite != null ? "sprite " + sprite.name : string.Empty;
		}
		var audio = t.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying) { content += "clip " + audio.clip.name; }
		var text = t.GetComponent<Text>();
		// Any text color other than white or gray is labelled black.
		if (text != null && text.color != Color.white) { content += text.color == Color.gray ? " [gray]" : " [black]"; }
		// Each line is indented two spaces per depth. The format 0.## keeps at most two decimals
		// and drops trailing zeros, so 12.5 prints as 12.5 and 3.0 as 3.
		output.WriteLine(new string(' ', depth * 2) + t.name + " (" + p.x.ToString("0.##") + ", " + p.y.ToString("0.##") + ") " + OneLine(content));
		for (int i = 0; i < t.childCount; i++) { ShowTree(t.GetChild(i), depth + 1, output); }
	}
}
