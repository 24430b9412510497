/*
 * Adds a short extension that turns an int into its string form.
 */
using UnityEngine;

public static class ExpandInt {
	public static string s(this int i){
		return i.ToString ();
	}
}
