/*
 * Parses comma-separated text assets loaded through Resources into rows that map column names to
 * values. ReadFileToArray does the core work. The first line is the header, each later non-blank
 * line becomes a dictionary, and its "id" entry is filled from an id column or the line number.
 * ReadFileToDict and ReadFileToFileContent turn those rows into lookups by key, and FileContent
 * keeps the keys in file order beside its lookup. The print helpers log parsed data, and
 * StringToVector3 parses slash-separated numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public struct FileContent{
	public string[] Ids;
	public Dictionary<string, Dictionary<string,string>> lineDict;
	public FileContent(string[] Ids, Dictionary<string, Dictionary<string,string>> lineDict){
		this.Ids = Ids;
		this.lineDict = lineDict;
	}
}
public class ReadFile : MonoBehaviour {
	public static bool Exist(string fileName){
		if (Resources.Load (fileName, typeof(TextAsset)) == null) {
			return false;
		}
		return true;
	}
	public static Dictionary<string,string>[] ReadFileToArray(string fileName){

		TextAsset textAsset = Resources.Load (fileName, typeof(TextAsset)) as TextAsset;
		// The text is split on '\n' only, so with CRLF line endings a '\r' stays on the last field
		// of each line.
		string[] lines = textAsset.text.Trim ().Split(new char[]{'\n'});

		List<Dictionary<string,string>> contents = new List<Dictionary<string,string>>();


		string[] headerWords = lines [0].Split (new char[]{ ',' });

		// A file holding only a header line yields an empty array.
		if (lines.Length < 2) {
			return contents.ToArray ();
		}
		
		for(int n = 1; n < lines.Length; n++){
			if (lines [n].Trim () == string.Empty) {
				continue;
			}
			// Without an id column the key is the line index, so the first data row gets "1".
			// Skipped blank lines still use up numbers.
			string id = n.ToString ();
			string[] words = lines[n].Split(new char[]{','});
			Dictionary<string,string> lineContentDict = new Dictionary<string, string> ();
			// Fields are matched to header columns by position. A row with more fields than the
			// header goes past the header array and throws, while a row with fewer fields leaves
			// its later columns absent.
			for (int i = 0; i < words.Length; i++) {
				if (headerWords [i] == "id") {
					id = words [i];
				} else {
					lineContentDict [headerWords [i]] = words [i];	
				}
			}
			lineContentDict ["id"] = id;
			contents.Add (lineContentDict);
		}

		return contents.ToArray();
	}
	public static Dictionary<string, Dictionary<string,string>> ReadFileToDict(string fileName){
		Dictionary<string, Dictionary<string,string>> contentDict = new Dictionary<string, Dictionary<string, string>> ();

		Dictionary<string,string>[] contents = ReadFileToArray (fileName);
		foreach (Dictionary<string,string> content in contents) {
			// Rows that share an id overwrite earlier ones, so the last one wins.
			string idWord = content ["id"];
			contentDict [idWord] = content;
		}
		return contentDict;
	}
	public static FileContent ReadFileToFileContent(string fileName){
		Dictionary<string,string>[] contentDictArray = ReadFileToArray (fileName);
		List<string> Ids = new List<string> ();
		Dictionary<string,Dictionary<string,string>> lineDict = new Dictionary<string, Dictionary<string, string>> ();
		for(int i = 0; i < contentDictArray.Length; i++){
			Dictionary<string,string> oneLineDict = contentDictArray [i];
			// The key comes from a column named "Id" with a capital I, which differs from the
			// lowercase "id" entry ReadFileToArray always sets. Otherwise the key is the
			// zero-based row position, so the first row is "0". Duplicate keys leave only the last
			// row in lineDict, but Ids lists the key twice.
			string id = i.ToString ();
			if (oneLineDict.ContainsKey ("Id")) {
				id = oneLineDict ["Id"];
			}
			lineDict [id] = oneLineDict;
			Ids.Add (id);
		}
		return new FileContent (Ids.ToArray (), lineDict);
	}
	public static void PrintFileArray(Dictionary<string,string>[] contents){
		foreach (Dictionary<string,string> content in contents) {
			foreach (KeyValuePair<string, string> kvp in content) {
				Debug.Log (kvp.Key + ": " + kvp.Value);
			}
		}
	}
	public static void PrintFileDict(Dictionary<string, Dictionary<string,string>> contentDict){
		foreach (KeyValuePair<string, Dictionary<string,string>> kvp in contentDict) {
			string key = kvp.Key;
			Dictionary<string,string> value = kvp.Value;
			Debug.Log (key);
			foreach (KeyValuePair<string, string> kvp2 in value) {
				Debug.Log (kvp2.Key + ": " + kvp2.Value);
			}
		}
	}
	public static Vector3 StringToVector3(string str){
		// "1/2.5" becomes (1, 2.5, 0), and missing components stay zero. Split always returns at
		// least one part, so an empty string reaches float.Parse and throws.
		string[] strs = str.Split (new char[]{ '/' });
		float x = 0;
		float y = 0;
		float z = 0;
		if (strs.Length >= 1) {
			x = float.Parse (strs [0]);
		}
		if (strs.Length >= 2) {
			y = float.Parse (strs [1]);
		}
		if (strs.Length >= 3) {
			z = float.Parse (strs [2]);
		}
		return new Vector3 (x, y, z);
	}
}
