/*
 * Draws a closed outline through board-space points, as child LineRenderer segments fitted to the
 * view's rectangle. SetPoints stores the points, and Draw rebuilds every segment from scratch,
 * first destroying those it made on the previous call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathView : View {
    Vector2[] points = new Vector2[0]{};
    List<GameObject> lineObjs = new List<GameObject>();

    public PathView() : base() {
    }

    public override void Awake() {
        base.Awake();
    }

    public void SetPoints(Vector2[] ps) {
        points = ps;
    }

    public void SetPathViewParent(View parent) {
        SetParent(parent);
    }

    public override void ResetChildren() {
        base.ResetChildren();
    }

    public void Draw() {
        // Stops when there are no points or the view is nearly zero-sized, and leaves any earlier
        // segments in place.
        if (points.Length == 0 || W < 0.1f || H < 0.1f) {
            return;
        }

        foreach (GameObject obj in lineObjs) {
            GameObject.Destroy(obj);
        }
        lineObjs.Clear();

        // Each point starts one segment to the next point; the last point's segment wraps back to
        // points[0], which closes the loop.
        for (int i = 0; i <= points.Length - 1; i++) {
            // With one or two points only the first segment is drawn, so two points give a single
            // line rather than a line and its reverse.
            if (points.Length <= 2 && i == 1) {
                return;
            }
            Vector2 from = points[i];
            Vector2 to = points[0];
            if (i <= points.Length - 2) {
                to = points[i + 1];
            }

            GameObject obj = new GameObject();
            lineObjs.Add(obj);
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            LineRenderer lineRenderer = obj.AddComponent<LineRenderer>();
            lineRenderer.sortingLayerName = SortingLayerName;
            // One above the view's own order, so the lines draw over it.
            lineRenderer.sortingOrder = SortingOrder + 1;
            lineRenderer.material = Resources.Load<Material>("Materials/Black");
            lineRenderer.useWorldSpace = false;
            lineRenderer.alignment = LineAlignment.TransformZ;
            lineRenderer.positionCount = 2;
            float lineWidthFactor = 0.02f;
            // Width follows view height: H = 5 gives 0.1.
            lineRenderer.startWidth = H * lineWidthFactor;
            lineRenderer.endWidth = H * lineWidthFactor;
            lineRenderer.numCapVertices = 5;
            // Maps board coordinates into local space centred on the view: with Board.width 10 and
            // W 4, x = 5 gives 5/10*4 - 2 = 0.
            lineRenderer.SetPosition(0, new Vector3(from.x / Board.width * W - W * 0.5f, from.y / Board.height * H - H * 0.5f));
            lineRenderer.SetPosition(1, new Vector3(to.x / Board.width * W - W * 0.5f, to.y / Board.height * H - H * 0.5f));
        }

    }

}
