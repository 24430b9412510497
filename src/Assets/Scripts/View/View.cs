/*
 * View keeps a rectangle with its own width and height, separate from the transform's scale. It
 * can optionally own a child sprite object that is stretched to fill that rectangle. Sorting layer
 * and order pass from parent to child, with the child one order higher. ResetSize pushes a new
 * size into the collider, the sprite scale and the ResetChildren hook. The sprite methods do
 * nothing until AddSpriteObject has created the sprite child.
 */
using UnityEngine;

public class View : MonoBehaviour {

    /// <summary>
    /// Stays null until AddSpriteObject runs. Every sprite method checks for null and returns
    /// early.
    /// </summary>
    GameObject spriteObj;
    int sortingOrder = 0;
    /// <summary>
    /// The logical size starts at 10×10. Transform scale is held at one, and the size is applied
    /// through the sprite child's scale instead.
    /// </summary>
    float w = 10;
    float h = 10;
    string sortingLayerName = string.Empty;

    public float X { get { return this.transform.localPosition.x; } }
    public float Y { get { return this.transform.localPosition.y; } }
    public float ScaleX { get { return this.transform.localScale.x; } }
    public float ScaleY { get { return this.transform.localScale.y; } }
    public float W { get { return w; } }
    public float H { get { return h; } }
    /// <summary>
    /// sht is the shorter side and lng the longer. For a 4×9 view they are 4 and 9.
    /// </summary>
    public float sht { get { return Mathf.Min(w, h); } }
    public float lng { get { return Mathf.Max(w, h); } }
    public Frame Frame { get { return new Frame(X, Y, w, h); } }
    public bool isLandscape() { return w > h; }
    public GameObject SpriteObj { get { return spriteObj; } }
    public string SortingLayerName { get { return sortingLayerName; } }
    public int SortingOrder { get { return sortingOrder; } }

    /// <summary>
    /// Starts the view at its parent's origin with unit scale, so later ResetPosition and ResetSize
    /// values are read in plain local units.
    /// </summary>
    public virtual void Awake() {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// A null parent detaches the view and keeps its current sorting. A real parent passes on its
    /// layer and draws the child one order above. A parent at order 3 gives a child at order 4.
    /// </summary>
    public virtual void SetParent(View parent) {
        if (parent == null) {
            gameObject.transform.SetParent(null);
        } else {
            gameObject.transform.SetParent(parent.gameObject.transform);
            this.sortingLayerName = parent.sortingLayerName;
            this.sortingOrder = parent.sortingOrder + 1;
            ResetSpriteSorting();
        }
    }

    /// <summary>
    /// The sprite child shares this object's layer and sits at local origin with unit scale.
    /// SetSprite then rescales it to w×h, and ResetSpriteSorting applies the view's current layer
    /// and order.
    /// </summary>
    public void AddSpriteObject(Sprite sp) {
        spriteObj = new GameObject();
        spriteObj.name = "Sprite";
        spriteObj.layer = gameObject.layer;
        spriteObj.AddComponent<SpriteRenderer>();
        spriteObj.transform.SetParent(gameObject.transform);
        spriteObj.transform.localScale = Vector3.one;
        spriteObj.transform.localPosition = Vector3.zero;
        SetSprite(sp);
        ResetSpriteSorting();
    }

    public void SetSprite(Sprite sp) {
        if (spriteObj == null) return;
        SpriteRenderer spriteRenderer = spriteObj.GetComponent<SpriteRenderer>();
        // A null sprite is replaced by the "Sprites/Bg/empty" resource, so ResetSpriteSize still
        // has bounds to read.
        spriteRenderer.sprite = sp ?? Resources.Load<Sprite>("Sprites/Bg/empty");
        ResetSpriteSize();
    }

    public void SetColor(Color color) {
        if (spriteObj == null) return;
        SpriteRenderer spriteRenderer = spriteObj.GetComponent<SpriteRenderer>();
        spriteRenderer.color = color;
    }

    public void SetAlpha(float a) {
        if (spriteObj == null) return;
        SpriteRenderer spriteRenderer = spriteObj.GetComponent<SpriteRenderer>();
        Color color = spriteRenderer.color;
        color.a = a;
        spriteRenderer.color = color;
    }

    public void AddCollider() {
        gameObject.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Acts only when a BoxCollider2D exists. A collider added through AddCollider keeps its own
    /// size until the next ResetSize.
    /// </summary>
    public void ResetColliderSize(float w, float h) {
        if (gameObject.GetComponent<BoxCollider2D>() != null) {
            gameObject.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        }
    }

    public void ResetSorting(string sortingName, int order) {
        sortingLayerName = sortingName;
        sortingOrder = order;
        ResetSpriteSorting();
    }

    void ResetSpriteSorting() {
        if (spriteObj == null) return;
        SpriteRenderer spriteRenderer = spriteObj.GetComponent<SpriteRenderer>();
        spriteRenderer.sortingLayerName = sortingLayerName;
        spriteRenderer.sortingOrder = sortingOrder;
    }

    public void ResetFrame(float cx, float cy, float w, float h) {
        ResetPosition(cx, cy);
        ResetSize(w, h);
    }

    public void ResetFrame(Frame f) {
        ResetFrame(f.cx, f.cy, f.w, f.h);
    }

    public void ResetPosition(float cx, float cy) {
        transform.localPosition = new Vector3(cx, cy, 0);
    }

    /// <summary>
    /// Offsets the sprite from the view's centre in local units without moving the view itself.
    /// </summary>
    public void ResetSpriteBias(float dx, float dy) {
        if (spriteObj == null) return;
        spriteObj.transform.localPosition = new Vector3(dx, dy, 0);
    }

    /// <summary>
    /// w and h must be stored first, because ResetSpriteSize reads them back through W and H.
    /// </summary>
    public void ResetSize(float w, float h) {
        this.w = w;
        this.h = h;
        ResetColliderSize(w, h);
        ResetSpriteSize();
        ResetChildren();
    }

    void ResetSpriteSize() {
        if (spriteObj == null) return;
        SpriteRenderer spriteRenderer = spriteObj.GetComponent<SpriteRenderer>();
        Vector3 spriteSize = spriteRenderer.sprite.bounds.size;
        // The scale is the target size divided by the sprite's natural bounds. A sprite 2×1 units
        // in a 10×10 view gets scale (5, 10, 1).
        spriteObj.transform.localScale = new Vector3(W / spriteSize.x * 1f, H / spriteSize.y * 1f, 1f);
    }

    /// <summary>
    /// Builds a Frame from the current position and size and lets Frame.touch classify contact with
    /// the other rectangle.
    /// </summary>
    public TouchType touch(Frame rect) {
       return this.Frame.touch(rect);
    }

    public TouchType touch(Frame rect, float gap, float overlap) {
       return this.Frame.touch(rect, gap, overlap);
    }

    public TouchType touch(View view) {
       return touch(view.Frame);
    }

    /// <summary>
    /// An empty hook that subclasses override. It runs at the end of every ResetSize.
    /// </summary>
    public virtual void ResetChildren() {
    }

}
