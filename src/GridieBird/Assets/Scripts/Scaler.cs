/*
 * Animates a GameObject's x and y scale toward a target over a duration, then snaps to the exact
 * target and calls an optional callback. scale starts or replaces the tween, and Update advances
 * it once per frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class Scaler : MonoBehaviour {

	private GameObject obj;
	private float targetScale;
	private float difference;
	private float duration;
	private float passedTime;
	private UnityAction finishAction;
	private bool scaling = false;

	void Update(){
		if (scaling == false) {
			return;
		}
		// Each frame adds a share of the total difference in proportion to deltaTime. Example:
		// scale 1, target 2, duration 0.5 and deltaTime 0.1 give +0.2 per frame. The final snap
		// removes any overshoot.
		float ratio = Time.deltaTime / duration;
		float newScale = obj.transform.localScale.x + difference * ratio;
		obj.transform.localScale = new Vector3 (newScale, newScale, 1);
		passedTime += Time.deltaTime;
		if (passedTime > duration) {
			scaling = false;
			obj.transform.localScale = new Vector3 (targetScale, targetScale, 1);
			if (finishAction != null) {
				finishAction ();
			}
		}
	}

	/// <summary>
	/// Calling again mid-tween replaces the object and callback. The difference is measured from
	/// the current x scale.
	/// </summary>
	public void scale(GameObject objToScale, float newScale, float dur, UnityAction action){
		obj = objToScale;
		targetScale = newScale;
		duration = dur;
		finishAction = action;
		difference = targetScale - objToScale.transform.localScale.x;
		passedTime = 0;
		scaling = true;
	}

}
