/*
 * Shows a loading image that scales from a start value toward an end value and then runs a
 * callback. Show instantiates the prefab under a parent and configures and starts the component.
 * The static isShowing flag makes later Show calls return early until an animation finishes. When
 * the scale passes its target, Update can hide the object and schedules the callback 0.1 seconds
 * later. If destroy was requested, destruction is scheduled a further 0.1 seconds after that.
 */
using UnityEngine;
using UnityEngine.Events;

public class Loading : MonoBehaviour {
	private bool isScaling = false;
	private float endScale = 1.0f;
	private float scaleStep = 0.1f;
	private UnityAction finishedAction = () => {};
	private bool destroyWhenFinished = false;
	public static bool needLoadingWhenSceneStart = false;
	private static bool isShowing = false;
	void Update () {
		if (isScaling == false) {
			return;
		}

		bool isFinished = false;

		// Only the x scale is read; all three axes are set equal below.
		float curScale = gameObject.transform.localScale.x;

		if (curScale < endScale) {
			// The step is per frame at 60 fps, so the rate does not depend on frame rate. At 30
			// fps (deltaTime 1/30), a step of 0.1 adds 0.2 per frame.
			curScale += scaleStep * 60f * Time.deltaTime;
			if (curScale >= endScale) {
				isFinished = true;
			}
		} else {
			curScale -= scaleStep * 60f * Time.deltaTime;
			if (curScale < endScale) {
				isFinished = true;
			}
		}

		gameObject.transform.localScale = new Vector3 (curScale, curScale, curScale);

		if (isFinished == true) {
			if (destroyWhenFinished) {
				gameObject.SetActive (false);
			}
			isScaling = false;
			isShowing = false;
			Invoke ("FinishLoading", 0.1f);
		}
	}

	private void FinishLoading(){
		finishedAction ();
		if (destroyWhenFinished) {
			Invoke ("DestroySelf", 0.1f);
		}
	}

	private void DestroySelf(){
		GameObject.Destroy (gameObject);
	}

	public static void Show(GameObject parent, float startScale, float endScale, float step, bool destroy, UnityAction endAction){
		if (isShowing) {
			return;
		}
		isShowing = true;
		GameObject obj = GameObject.Instantiate (Resources.Load ("Prefabs/Loading Image") as GameObject);
		obj.SetActive (true);
		obj.transform.SetParent (parent.transform);
		obj.GetComponent<RectTransform> ().sizeDelta = Vector2.zero;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = new Vector3 (startScale, startScale, startScale);
		Loading loading = obj.GetComponent<Loading> ();
		if (loading == null) {
			return;
		}
		loading.endScale = endScale;
		loading.scaleStep = step;
		loading.finishedAction = endAction;
		loading.destroyWhenFinished = destroy;
		loading.isScaling = true;
	}
}
