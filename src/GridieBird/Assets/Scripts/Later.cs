/*
 * Runs actions after a delay. Run stores each action under a rising integer key. Every Update adds
 * the frame time to each pending entry, then fires and removes the entries whose elapsed time has
 * reached their wait.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DelayingAction{
	public float waitingTime = 1.0f;
	public float passedTime = 0.0f;
	public UnityAction action = () => {};
	public bool isActive = true;

	public DelayingAction(float wt, UnityAction act){
		waitingTime = wt;
		action = act;
	}
}
public class Later:MonoBehaviour{
	private Dictionary<int, DelayingAction> actionDict = new Dictionary<int,DelayingAction> ();
	private int newestKey = 0;
	private void Update(){
		if (actionDict.Count == 0) {
			return;
		}
		// Due keys are gathered first because the dictionary cannot be changed while its keys are
		// being enumerated.
		List<int> deletedKeys = new List<int> ();
		foreach (int key in actionDict.Keys) {
			DelayingAction dm = actionDict [key];
			float tick = Time.deltaTime;
			dm.passedTime += tick;
			if (dm.passedTime >= dm.waitingTime) {
				deletedKeys.Add (key);
			}
		}
		foreach (int deleteKey in deletedKeys) {
			actionDict [deleteKey].action.Invoke ();
			actionDict.Remove (deleteKey);
		}
	}
	public void Run(float wTime, UnityAction act){
		DelayingAction toAdd = new DelayingAction (wTime, act);
		newestKey += 1;
		// Keys wrap back to 0 after 999998.
		if (newestKey >= 999999) {
			newestKey = 0;
		}
		actionDict.Add (newestKey, toAdd);
	}
}
