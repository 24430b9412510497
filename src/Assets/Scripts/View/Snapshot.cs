/*
 * Gives its object an orthographic camera that draws over a screen rectangle and can be centred on
 * a followed view. SetRect, SetSize and SetPosition adjust the camera, and Hide drops its depth
 * below other cameras.
 */
using UnityEngine;
using UnityEngine.UI;

public class Snapshot : MonoBehaviour {

    Camera cam;
    public View stickedView;
    public int idx;

	void Awake () {
        // The camera is only created here, so SetRect and SetSize need Awake to have run first.
        cam = gameObject.AddComponent<Camera>();
        cam.orthographicSize = 5;
        cam.orthographic = true;
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.backgroundColor = new Color(0.8f, 0.8f, 0.8f);
        cam.depth = 1;
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.cullingMask = cam.cullingMask & ~(1 << 8);
        cam.cullingMask = cam.cullingMask & ~(1 << 5);
    }

    public void SetRect(float x, float y, float w, float h) {
        cam.rect = new Rect(x, y, w, h);
    }

    public void SetSize(float sz) {
        cam.orthographicSize = sz;
    }

    public void SetPosition() {
        if (stickedView != null) {
            Vector3 pos = stickedView.transform.position;
            cam.transform.position = new Vector3(pos.x, pos.y, -10);
        }
    }

    public void Hide() {
        if (cam != null) {
            cam.depth = -10;
        }
    }

}
