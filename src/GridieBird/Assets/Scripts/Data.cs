/*
 * Loads an index of data files once, on first use of the class, and keeps each listed file's
 * parsed content in a static dictionary keyed by file name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data {
	public static Dictionary<string, FileContent> all = ReadBooks();
	private static Dictionary<string, FileContent> ReadBooks (){
		Dictionary<string, FileContent> dict = new Dictionary<string, FileContent> ();
		
		Dictionary<string,string>[] linesToRead = ReadFile.ReadFileToArray ("Data/allData");
		foreach (Dictionary<string,string> lineToRead in linesToRead) {
			string fileName = lineToRead ["fileName"] ?? string.Empty;
			// Paths are relative to a Resources folder, so an index entry "x" is loaded from
			// "Data/x".
			dict [fileName] = ReadFile.ReadFileToFileContent ("Data/" + fileName);
		}

		return dict;
	}
}
