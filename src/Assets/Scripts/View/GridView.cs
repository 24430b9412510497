/*
 * Draws a grid backdrop with numbered axis labels from a Grid model. init copies the grid's axis
 * flags and creates a child View holding a sprite chosen by those flags. It then creates ten
 * labels for each axis the flags allow, filled from the grid's index arrays. ResetChildren sizes
 * the image and places the labels along the bottom and left edges, spaced in units of sht.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridView : View
{

    View gridImageView;

    bool isXGrid;
    bool isYGrid;

    Label[] xLabels = new Label[] { };
    Label[] yLabels = new Label[] { };

    public GridView() { }

    public void init(Grid grid)
    {
        isXGrid = grid.isXGrid;
        isYGrid = grid.isYGrid;

        initGridImageView();

        initXLabels(grid.xIdxs());
        initYLabels(grid.yIdxs());
    }

    void initGridImageView()
    {
        var obj = new GameObject();
        obj.name = "gridImage";
        gridImageView = obj.AddComponent<View>();
        gridImageView.SetParent(this);

        // If both flags are set, the y-grid sprite wins because its check runs last.
        var spName = "grid";
        if (isXGrid)
        {
            spName = "xGrid";
        }
        if (isYGrid)
        {
            spName = "yGrid";
        }
        gridImageView.AddSpriteObject(Resources.Load<Sprite>("Sprites/Other/" + spName));
    }

    void initXLabels(int[] idxs)
    {
        // An x-grid gets only x labels and a y-grid only y labels; a plain grid gets both.
        if (isYGrid) { return; }

        var labels = new List<Label>();
        // Always builds ten labels; positions past the end of idxs show "0", and indexes beyond
        // the tenth are dropped.
        for (int i = 0; i <= 9; i++)
        {
            var obj = new GameObject();
            obj.name = "xLabel" + i;

            Label label = obj.AddComponent<Label>();
            var txt = "0";
            if (idxs.Length > i)
            {
                txt = idxs[i] + "";
            }
            label.SetText(txt);
            label.SetTextColor(Color.black);
            label.SetParent(this);
            labels.Add(label);
        }
        xLabels = labels.ToArray();
    }

    void initYLabels(int[] idxs)
    {
        if (isXGrid) { return; }

        var labels = new List<Label>();
        for (int i = 0; i <= 9; i++)
        {
            var obj = new GameObject();
            obj.name = "yLabel" + i;

            Label label = obj.AddComponent<Label>();
            var txt = "0";
            if (idxs.Length > i)
            {
                txt = idxs[i] + "";
            }
            label.SetText(txt);
            label.SetTextColor(Color.black);
            label.SetParent(this);
            labels.Add(label);
        }
        yLabels = labels.ToArray();
    }


    public override void ResetChildren()
    {
        base.ResetChildren();

        if (gridImageView != null)
        {
            gridImageView.gameObject.transform.localScale = Vector3.one;
            // The image is drawn 1.2 times the view's size.
            gridImageView.ResetSize(W * 1.2f, H * 1.2f);
        }

        // a is each label's square box size and s the spacing between labels.
        var a = sht * 0.05f;
        var s = sht * 0.1f;

        var fontSizeScale = 1.6f;
        var specialScale = 1f;
        for (int i = 0; i < xLabels.Length; i++)
        {
            var xl = xLabels[i];
            specialScale = 1f;
            // Example: label 2 sits at x = -W/2 + 2.16·s. y places the row 0.4·a below the bottom
            // edge.
            var x = -W * 0.5f + ((i + 0.16f) * s);
            var y = -H * 0.5f - a * 0.4f;
            xl.ResetFrame(new Frame(x, y, a, a));
            // Labels of three or more characters shrink to 0.75 of the base scale, giving 1.2
            // instead of 1.6.
            if (xl.Text.Length >= 3)
            {
                specialScale = 0.75f;
            }
            xl.ResetTextSize(fontSizeScale * specialScale);
        }
        for (int i = 0; i < yLabels.Length; i++)
        {
            var yl = yLabels[i];
            specialScale = 1f;
            var x = -W * 0.5f - a * 0.4f;
            var y = -H * 0.5f + ((i + 0.18f) * s);
            yl.ResetFrame(new Frame(x, y, a, a));
            if (yl.Text.Length >= 3)
            {
                specialScale = 0.75f;
            }
            yl.ResetTextSize(fontSizeScale * specialScale);
        }
    }
}
