/*
 * String-to-int helpers: isInt reports whether the text parses as an int.
 */
using UnityEngine;

public static class Expandstring {
	public static bool isInt(this string str){
		int num = 0;
		return int.TryParse (str, out num);
	}

	public static int intValue(this string str){
		int num = -1;
		// TryParse writes 0 when parsing fails, so unparsable text yields 0 rather than -1.
		int.TryParse (str, out num);
		return num;
	}
}
