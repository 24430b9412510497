/*
 * Renders a guide board: one background sprite from init, plus optional text, positioned labels,
 * extra images and drawn paths added by config. config first destroys what an earlier config
 * created, then rebuilds those children from a Board and lays them out. ResetChildren maps board
 * units (Board.width by Board.height) into this view's W by H space, centred on the origin. The
 * textLabel field and the three lists are the references clear uses to destroy the children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoardView : View {

	Label textLabel;
	/// <summary>
	/// Size factor for the text label. configText sets 0.4 for up to three lines and 0.27 for more.
	/// </summary>
	float textScale = 0.6f;
	List<Tuple<Frame, Label>> labels = new List<Tuple<Frame, Label>>();
	List<View> imageViews = new List<View>();
	List<PathView> pathViews = new List<PathView>();
	/// <summary>
	/// Per-image offsets in board units, keyed by position in imageViews.
	/// </summary>
	public Dictionary<int, Vector2> offsetDict = new Dictionary<int, Vector2>();

	public void init(Sprite sprite) {
		AddSpriteObject(sprite);
		ResetChildren();
	}

	void configText(string text) {
		GameObject textLabelObj = new GameObject();
		textLabel = textLabelObj.AddComponent<Label>();
		textLabel.SetParent(this);
		textLabel.SetText(text);
		// Counts lines by splitting on newlines: "a\nb\nc" gives 3 and keeps 0.4, and a fourth
		// line drops the size to 0.27.
		textScale = text.Split('\n').Length <= 3 ? 0.4f : 0.27f;
		ResetChildren();
	}

	public void config(Board board) {
		// Clears first so that repeated config calls replace children instead of stacking them.
		clear();
		if (board.text != string.Empty) {
			configText(board.text);
		}
		foreach (var tuple in board.labels) {
			Frame frame = tuple.First;
			string text = tuple.Second;
			GameObject labelObj = new GameObject();
			Label label = labelObj.AddComponent<Label>();
			label.SetParent(this);
			label.SetText(text);
			labels.Add(new Tuple<Frame, Label>(frame, label));
		}
		foreach (var imageId in board.imageIds) {
			GameObject obj = new GameObject();
			obj.name = "Board Image";
			View view = obj.AddComponent<View>();
			view.AddSpriteObject(Resources.Load<Sprite> ("Sprites/Puzzle/" + imageId));
			view.SetParent(this);
			imageViews.Add(view);
		}
		offsetDict = board.offsetDict;
		foreach (Vector2[] path in board.paths) {
			GameObject obj = new GameObject();
			obj.name = "Board Path";
			PathView pathView = obj.AddComponent<PathView>();
			pathView.SetPathViewParent(this);
			pathView.SetPoints(path);
			pathViews.Add(pathView);
		}
		ResetChildren();
	}

	/// <summary>
	/// Destroys the text, label, image and path objects made by config. The base sprite added by
	/// init is not touched.
	/// </summary>
	public void clear() {
		if (textLabel != null) {
			UnityEngine.Object.Destroy(textLabel.gameObject);
		}
		foreach (Tuple<Frame, Label> tuple in labels) {
			UnityEngine.Object.Destroy(tuple.Second.gameObject);
		}
		labels.Clear();
		foreach (View view in imageViews) {
			UnityEngine.Object.Destroy(view.gameObject);
		}
		imageViews.Clear();
		foreach (PathView pathView in pathViews) {
			UnityEngine.Object.Destroy(pathView.gameObject);
		}
		pathViews.Clear();
	}

	/// <summary>
	/// Converts a frame from board units to local units centred on this view. E.g. Board.width 10
	/// and W 200: cx 5 becomes 0 and w 2 becomes 40.
	/// </summary>
	Frame convertFrame(Frame f) {
		float cx = f.cx / Board.width * W - W * 0.5f;
		float cy = f.cy / Board.height * H - H * 0.5f;
		float w = f.w / Board.width * W;
		float h = f.h / Board.height * H;
		return new Frame(cx, cy, w, h);
	}

	public override void ResetChildren() {
		base.ResetChildren();
		if (textLabel != null) {
			// The text label covers the whole board.
			textLabel.ResetFrame(0, 0, W, H);
			textLabel.ResetTextSize(textScale);
		}
		foreach (Tuple<Frame, Label> tuple in labels) {
			tuple.Second.ResetFrame(convertFrame(tuple.First));
			// Positioned labels use a fixed size factor of 1.5, whatever their line count.
			tuple.Second.ResetTextSize(1.5f);
		}
		for (int idx = 0; idx < imageViews.Count; idx++) {
			var imageView = imageViews[idx];
			float ox = 0f;
			float oy = 0f;
			// An offset is scaled from board units to view units as in convertFrame. Images
			// without an offset stay centred, and both branches reset scale to one.
			if (offsetDict.ContainsKey(idx)) {
				ox = offsetDict[idx].x * W / Board.width;
				oy = offsetDict[idx].y * H / Board.height;
				imageView.gameObject.transform.localScale = Vector3.one;
			} else {
				imageView.gameObject.transform.localScale = Vector3.one;
			}
			imageView.ResetFrame(ox, oy, W, H);
		}
		foreach (PathView pathView in pathViews) {
			// Scale is reset before framing, then the path is redrawn for the new size.
			pathView.gameObject.transform.localScale = Vector3.one;
			pathView.ResetFrame(0, 0, W, H);
			pathView.Draw();
		}
	}

}
