/*
 * Static helpers that size world sprites and UI RectTransforms and add stretched, best-fit UI Text
 * children.
 */
using UnityEngine;

using UnityEngine.UI;

public class Size {

	public static Vector2 V(float x, float y){
		return new Vector2 (x, y);
	}
	public static int areaSize = 10;
	/// <summary>
	/// Scale is reset to 1 so the sprite bounds give its native size, then each axis is scaled to
	/// reach w by h. Example: bounds of 2 by 4 with w = h = 1 give a scale of (0.5, 0.25). Position
	/// is zeroed while measuring and restored on every exit. With no SpriteRenderer, or bounds
	/// under 0.1, the scale stays at 1.
	/// </summary>
	public static void Change2D(GameObject obj, float w, float h){ //in unity
		if (obj == null) {
			return;
		}
		Vector3 curLocalPos = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.localScale = new Vector2 (1, 1);
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
		if (sr == null) {
			Debug.Log ("No Sprite for this Object!");
			obj.transform.localPosition = curLocalPos;
			return;
		}
		float curWidth = sr.bounds.size.x;
		float curHeight = sr.bounds.size.y;
		if (curWidth < 0.1 || curHeight < 0.1) {
			obj.transform.localPosition = curLocalPos;
			return;
		}
		obj.transform.localScale = new Vector2 (w / curWidth, h / curHeight);
		obj.transform.localPosition = curLocalPos;
	}
	/// <summary>
	/// Only sizeDelta changes here, so the resulting size depends on the anchors already set.
	/// </summary>
	public static void ChangeRect(GameObject obj, float w, float h){ //in screen
		if (obj == null) {
			return;
		}
		obj.GetComponent<RectTransform> ().sizeDelta = V (w, h);
	}
	public static void ChangeRect(GameObject obj, Vector2 anchorMin, Vector2 anchorMax, Vector2 sizeDelta){
		if (obj == null) {
			return;
		}
		RectTransform rt = obj.GetComponent<RectTransform> ();
		rt.anchorMin = anchorMin;
		rt.anchorMax = anchorMax;
		rt.sizeDelta = sizeDelta;
	}
	/// <summary>
	/// Anchors are fractions of the parent, and a zero sizeDelta makes the rect span exactly min to
	/// max. Best-fit with a huge maximum size lets the font grow to fill that area.
	/// </summary>
	public static void AddTextTo(GameObject obj, string name, string content, Color color, Vector2 min, Vector2 max){
		GameObject newOne = new GameObject ();
		Text text = newOne.AddComponent<Text> ();
		newOne.name = name;
		newOne.transform.SetParent (obj.transform);
		text.text = content;
		text.alignment = TextAnchor.MiddleCenter;
		text.font = Resources.GetBuiltinResource (typeof(Font), "Arial.ttf") as Font;
		text.resizeTextForBestFit = true;
		text.color = color;
		text.resizeTextMaxSize = 9999999;
		RectTransform rct = newOne.GetComponent<RectTransform> ();
		rct.anchorMin = min;
		rct.anchorMax = max;
		rct.sizeDelta = Vector2.zero;
	}
	/// <summary>
	/// size is the centred fraction of the parent to cover. Example: a size of 0.8 gives a min of
	/// 0.1 and a max of 0.9 on both axes.
	/// </summary>
	public static void AddTextTo(GameObject obj, string name, string content, Color color, float size){
		float min = (1 - size) * 0.5f;
		float max = 1 - min;
		AddTextTo(obj, name, content, color, new Vector2(min, min), new Vector2(max,max));
	}
}
