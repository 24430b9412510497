/*
 * Wraps a centered TextMesh as a View, black by default, and draws it one sorting order above its
 * parent. ResetChildren derives the font size from sht and the relative size, then scales the
 * transform.
 */
using UnityEngine;

public class Label : View
{

    TextMesh textMesh;

    float relativeTextSize = 1f;

    public Label() { }

    public string Text
    {
        get { return textMesh.text; }
    }

    public override void Awake()
    {
        base.Awake();

        gameObject.name = "Label";
        textMesh = gameObject.AddComponent<TextMesh>();

        textMesh.color = Color.black;
        textMesh.anchor = TextAnchor.MiddleCenter;
        textMesh.alignment = TextAlignment.Center;
    }

    public void SetText(string text)
    {
        textMesh.text = text;
    }

    public void SetTextColor(Color c)
    {
        textMesh.color = c;
    }

    public override void SetParent(View parent)
    {
        base.SetParent(parent);
        var mr = gameObject.GetComponent<MeshRenderer>();
        mr.sortingLayerName = parent.SortingLayerName;
        // One order above the parent keeps the text drawn over the parent's sprite.
        mr.sortingOrder = parent.SortingOrder + 1;
    }

    public override void ResetChildren()
    {
        base.ResetChildren();

        // The font size is capped at 500.
        var fs = (int)(sht * 100f * relativeTextSize);
        if (fs > 500)
        {
            fs = 500;
        }
        textMesh.fontSize = fs;
        // Without the cap the scale is always 0.05. With sht 4 and size 1.5, fs is cut from 600 to
        // 500, giving a scale of 0.06.
        transform.localScale = 5f / (fs / relativeTextSize / sht) * Vector3.one;
    }

    public void ResetTextSize(float sz)
    {
        relativeTextSize = sz;
        ResetChildren();
    }
}
