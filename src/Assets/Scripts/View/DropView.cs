/*
 * Tiles a sprite in a 2 by 2 grid inside a container so it can scroll without showing an edge.
 * init creates the container and then four child images. ResetChildren sizes the container to
 * twice lng and each tile to lng. setImageViewContainerOffset wraps an offset into one tile's
 * range and shifts the container by it.
 */
using UnityEngine;

public class DropView : View {

	GameObject[] images;
	public View containerView;
	public float scrollingSpeed = 1f;

	public override void Awake() {
		base.Awake();
	}

	public void init(Sprite sprite, float alpha, float speed) {
		scrollingSpeed = speed;
		initImageContainer(sprite);
		initImages(sprite, alpha);
	}
	public void initImageContainer(Sprite sprite) {
		GameObject containerObj = new GameObject();
		containerObj.layer = gameObject.layer;
		containerObj.name = "Image Container";
		containerView = containerObj.AddComponent<View>();
		containerView.SetParent(this);
	}
	public void initImages(Sprite sprite, float alpha) {
		images = new GameObject[4];
		for (int i = 0; i <= 3; i++) {
			GameObject obj = new GameObject();
			obj.name = "Drop Image";
			obj.layer = gameObject.layer;
			View view = obj.AddComponent<View>();
			view.AddSpriteObject(sprite);
			view.SetParent(containerView);
			view.SetAlpha(alpha);
			images[i] = obj;
		}
	}

	public override void ResetChildren() {
		base.ResetChildren();
		// Layout is skipped until init has created the container.
		if (containerView == null) { return; }
		containerView.ResetSize(lng * 2f, lng * 2f);
		float d = lng;
		for (int i = 0; i < images.Length; i++) {
			// Index i maps to col i%2 and row i/2, so the tile centres fall at ±lng/2 on each
			// axis.
			float col = i % 2;
			float row = i / 2;
			images[i].GetComponent<View>().ResetFrame(d * (col - 0.5f), d * (row - 0.5f), d, d);
		}
	}

	public void setImageViewContainerOffset(float dx, float dy) {
		float x = dx;
		float y = dy;
		// Wraps each offset into [-lng/2, lng/2]. E.g. lng 10: dx 12 becomes 2, and dx -7 becomes
		// 3.
		while (x < -0.5f * lng) {
			x += lng;
		}
		while (x > 0.5f * lng) {
			x -= lng;
		}
		while (y < -0.5f * lng) {
			y += lng;
		}
		while (y > 0.5f * lng) {
			y -= lng;
		}
		containerView.ResetPosition(X - x, Y - y);
	}

}
