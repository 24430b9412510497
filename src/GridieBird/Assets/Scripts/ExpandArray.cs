/*
 * Extension helpers for string arrays: a read that tolerates indexes past the end, and a removal
 * that returns a new array.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ExpandArray {
	public static string strAt(this string[] arr, int idx){
		// Only indexes past the end are covered; a negative index still throws.
		if(idx >= arr.Length) return string.Empty;
		return arr [idx];
	}
	public static string[] removeAt(this string[] arr, int idx){
		List<string> strList = new List<string> (arr);
		strList.RemoveAt (idx);
		return strList.ToArray ();
	}
}
