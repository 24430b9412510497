/*
 * Shows one Item as a tile sprite with a text label and, for shape, figure and integration types,
 * an extra image. init creates the label and base sprite; Fixed mode swaps the base sprite for the
 * empty one and uses white text. config then resets the per-type settings and applies the ones for
 * the item's type, or hides the view for a null item. ResetChildren lays out the label by the
 * stored bias fractions and the image at 90% of the view.
 */
using UnityEngine;

public class ItemView : View
{

    Label label;

    bool Fixed = false;
    float fontSizeScale = 1.5f;

    float labelXBias;
    float labelYBias;

    View itemImageView;

    public ItemView()
    {

    }

    public void init(Item item, bool Fixed)
    {

        this.Fixed = Fixed;
        if (Fixed)
        {
            fontSizeScale = 1.8f;
        }

        var obj = new GameObject();
        // The label's object shares this view's layer so both render through the same layer
        // settings.
        obj.layer = gameObject.layer;

        label = obj.AddComponent<Label>();
        label.SetParent(this);
        label.SetTextColor(Fixed ? Color.white : Color.black);

        AddSpriteObject(Resources.Load<Sprite>("Sprites/Item/item"));

        if (Fixed)
        {
            SetSprite(Resources.Load<Sprite>("Sprites/Bg/empty"));
        }

        config(item);
    }

    public void config(Item item)
    {
        // Biases, font scale and the extra image are reset on every call. This keeps a reused view
        // from keeping the previous item's layout, and non-shape items show no extra image.
        labelYBias = 0;
        labelXBias = 0;
        fontSizeScale = 1.8f;
        if (itemImageView != null)
        {
            itemImageView.gameObject.SetActive(false);
        }

        // A null item deactivates the whole game object; a later non-null item reactivates it.
        if (item != null)
        {
            SetHidden(false);
            label.SetText(item.valueString);

            // Constants of three or more characters get a smaller font, 1.4 instead of 1.8.
            if (item.type == ItemType.constant && item.valueString.Length >= 3)
            {
                fontSizeScale = 1.4f;
            }

            if (item.type == ItemType.shapeSquare)
            {
                fontSizeScale = 1.2f;
                configItemImageView("shapeSquare");
            }
            if (item.type == ItemType.shapeTriangle)
            {
                fontSizeScale = 1f;
                labelYBias = 0.185f;
                labelXBias = -0.035f;
                configItemImageView("shapeTriangle");
            }
            if (item.type == ItemType.shapeRectangle)
            {
                fontSizeScale = 1.2f;
                configItemImageView("shapeRectangle");
            }
            if (item.type == ItemType.shapeTrapezoid)
            {
                fontSizeScale = 1.2f;
                labelYBias = 0.03f;
                configItemImageView("shapeTrapezoid");
            }
            if (item.type == ItemType.shapeCircle)
            {
                fontSizeScale = 1.1f;
                configItemImageView("shapeCircle");
            }
            if (item.type == ItemType.shapeEllipse)
            {
                fontSizeScale = 1.1f;
                configItemImageView("shapeEllipse");
            }

            if (item.type == ItemType.figureCube)
            {
                fontSizeScale = 0.8f;
                labelXBias = -0.1f;
                labelYBias = 0.08f;
                configItemImageView("figureCube");
                // Figures whose item is not activated are drawn at 0.3 alpha.
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            if (item.type == ItemType.figurePyramid)
            {
                fontSizeScale = 0.8f;
                labelXBias = -0.01f;
                labelYBias = 0.15f;
                configItemImageView("figurePyramid");
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            if (item.type == ItemType.figureCuboid)
            {
                fontSizeScale = 0.8f;
                labelXBias = -0.05f;
                labelYBias = 0.08f;
                configItemImageView("figureCuboid");
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            if (item.type == ItemType.figureCylinder)
            {
                fontSizeScale = 0.8f;
                labelYBias = 0.05f;
                configItemImageView("figureCylinder");
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            if (item.type == ItemType.figureCone)
            {
                fontSizeScale = 0.8f;
                labelYBias = 0.2f;
                configItemImageView("figureCone");
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            if (item.type == ItemType.figureSphere)
            {
                fontSizeScale = 0.75f;
                labelYBias = -0.08f;
                configItemImageView("figureSphere");
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            if (item.type == ItemType.figureSemiSphere)
            {
                fontSizeScale = 0.8f;
                configItemImageView("figureSemiSphere");
                itemImageView.SetAlpha(item.activated ? 1f : 0.3f);
            }
            // Font shrinks with text length: up to 3 characters use 1, exactly 4 (for example
            // "1234") use 0.8, and 5 or more use 0.6.
            if (item.type == ItemType.integration)
            {
                fontSizeScale = 1f;
                if (label.Text.Length > 3)
                {
                    fontSizeScale = 0.8f;
                }
                if (label.Text.Length > 4)
                {
                    fontSizeScale = 0.6f;
                }
                labelYBias = 0.05f;
                configItemImageView("integration");
            }

        }
        else { SetHidden(true); }

        // Applies the new layout at once, including the label size and offset.
        ResetChildren();
    }

    /// <summary>
    /// Creates the image child once, on first need, and afterwards reactivates it and swaps its
    /// sprite.
    /// </summary>
    void configItemImageView(string spriteName)
    {
        var sp = Resources.Load<Sprite>("Sprites/Item/" + spriteName);
        if (itemImageView == null)
        {
            var obj = new GameObject();
            obj.layer = gameObject.layer;
            obj.name = "Shape Image";
            itemImageView = obj.AddComponent<View>();

            itemImageView.SetParent(this);
            obj.transform.localScale = Vector3.one;

            itemImageView.AddSpriteObject(sp);
        }
        else
        {
            itemImageView.gameObject.SetActive(true);
            itemImageView.SetSprite(sp);
        }
    }

    public override void ResetChildren()
    {
        base.ResetChildren();
        // The checks cover calls made before init has created the label or the image.
        if (label != null)
        {
            // Offsets are fractions of the view size, and y is negated, so a positive labelYBias
            // moves the label down. For example, the triangle's 0.185 gives -0.185·H.
            label.ResetFrame(labelXBias * W, -labelYBias * H, W, H);
            // The stored scale is multiplied by 0.8, so 1.8 becomes 1.44.
            label.ResetTextSize(fontSizeScale * 0.8f);
        }
        if (itemImageView != null)
        {
            itemImageView.ResetFrame(0, 0, W * 0.9f, H * 0.9f);
        }
    }

    private void SetHidden(bool hidden)
    {
        gameObject.SetActive(!hidden);
    }
}
