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
        obj.layer = gameObject.layer;

        label = obj.AddComponent<Label>();
        label.SetParent(this);
        label.SetTextColor(Fixed ? Color.white : Color.black);

        AddSpriteObject(UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprites/Item/item"));

        if (Fixed)
        {
            SetSprite(UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprites/Bg/empty"));
        }

        config(item);
    }

    public void config(Item item)
    {
        labelYBias = 0;
        labelXBias = 0;
        fontSizeScale = 1.8f;
        if (itemImageView != null)
        {
            itemImageView.gameObject.SetActive(false);
        }

        if (item != null)
        {
            Item it = (Item)item;

            SetHidden(false);
            label.SetText(it.valueString);

            if (it.type == ItemType.constant && it.valueString.Length >= 3)
            {
                fontSizeScale = 1.4f;
            }

            if (it.type == ItemType.shapeSquare)
            {
                fontSizeScale = 1.2f;
                configItemImageView("shapeSquare");
            }
            if (it.type == ItemType.shapeTriangle)
            {
                fontSizeScale = 1f;
                labelYBias = 0.185f;
                labelXBias = -0.035f;
                configItemImageView("shapeTriangle");
            }
            if (it.type == ItemType.shapeRectangle)
            {
                fontSizeScale = 1.2f;
                configItemImageView("shapeRectangle");
            }
            if (it.type == ItemType.shapeTrapezoid)
            {
                fontSizeScale = 1.2f;
                labelYBias = 0.03f;
                configItemImageView("shapeTrapezoid");
            }
            if (it.type == ItemType.shapeCircle)
            {
                fontSizeScale = 1.1f;
                configItemImageView("shapeCircle");
            }
            if (it.type == ItemType.shapeEllipse)
            {
                fontSizeScale = 1.1f;
                configItemImageView("shapeEllipse");
            }

            if (it.type == ItemType.figureCube)
            {
                fontSizeScale = 0.8f;
                labelXBias = -0.1f;
                labelYBias = 0.08f;
                configItemImageView("figureCube");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.figurePyramid)
            {
                fontSizeScale = 0.8f;
                labelXBias = -0.01f;
                labelYBias = 0.15f;
                configItemImageView("figurePyramid");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.figureCuboid)
            {
                fontSizeScale = 0.8f;
                labelXBias = -0.05f;
                labelYBias = 0.08f;
                configItemImageView("figureCuboid");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.figureCylinder)
            {
                fontSizeScale = 0.8f;
                labelYBias = 0.05f;
                configItemImageView("figureCylinder");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.figureCone)
            {
                fontSizeScale = 0.8f;
                labelYBias = 0.2f;
                configItemImageView("figureCone");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.figureSphere)
            {
                fontSizeScale = 0.75f;
                labelYBias = -0.08f;
                configItemImageView("figureSphere");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.figureSemiSphere)
            {
                fontSizeScale = 0.8f;
                configItemImageView("figureSemiSphere");
                itemImageView.SetAlpha(it.activated ? 1f : 0.3f);
            }
            if (it.type == ItemType.integration)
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

        ResetChildren();
    }

    void configItemImageView(string spriteName)
    {
        var sp = UnityEngine.Resources.Load<UnityEngine.Sprite>("Sprites/Item/" + spriteName);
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
        if (label != null)
        {
            label.ResetFrame(labelXBias * W, -labelYBias * H, W, H);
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
