/*
 * Runs Motions every frame as a MonoBehaviour. Every MoveView, ChangeViewSize, ScaleView and
 * ChangeView overload ends in the full ChangeView, which builds a Motion and stores it under a new
 * integer key; values an overload doesn't take keep the view's current ones. Update adds frame
 * time to each motion and skips those still in their delay. It moves the rest and snaps finished
 * ones to their targets. After the loop, it runs their finishAction and drops them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Tween : MonoBehaviour {
    private int newestKey = 0;
    private Dictionary<int, Motion> motionDict = new Dictionary<int, Motion>();

    private void Update() {
        if (motionDict.Count == 0) { return; }
        // Finished keys are collected first because removing from the dictionary while enumerating
        // its Keys would throw.
        List<int> finishedKeys = new List<int>();
        foreach (int key in motionDict.Keys) {
            Motion m = motionDict[key];
            float dTime = Time.deltaTime;
            m.passedTime += dTime;
            // During its delay a motion only accumulates time. Its first moving frame uses the
            // whole dTime, even if the delay ended partway through that frame.
            if (m.passedTime < m.delay) { continue; }
            m.move(dTime);
            if (m.isDone()) {
                m.end();
                finishedKeys.Add(key);
            }
        }
        foreach (int key in finishedKeys) {
            // Callbacks run after the Keys loop, so a callback may start a new motion through
            // ChangeView without disturbing that enumeration.
            motionDict[key].finishAction();
            motionDict.Remove(key);
        }
    }

    public void MoveView(View v, float newX, float newY, float dur, UnityAction action) {
        MoveView(v, newX, newY, 0, dur, action);
    }
    public void MoveView(View v, float newX, float newY, float dl, float dur, UnityAction action) {
        ChangeView(v, newX, newY, v.W, v.H, dl, dur, action);
    }

    public void ChangeViewSize(View v, float newW, float newH, float dur, UnityAction action) {
        ChangeView(v, v.X, v.Y, newW, newH, 0, dur, action);
    }

    public void ChangeView(View v, float newX, float newY, float newW, float newH, float dl, float dur, UnityAction action) {
        ChangeView(v, newX, newY, newW, newH, v.ScaleX, v.ScaleY, dl, dur, action);
    }

    public void ScaleView(View v, float newScale, float dur, UnityAction action) {
        ChangeView(v, v.X, v.Y, v.W, v.H, newScale, newScale, 0, dur, action);
    }
    public void ChangeView(View v, float newX, float newY, float newW, float newH, float newScaleX, float newScaleY,
        float dl, float dur, UnityAction action) {
        Motion motion = new Motion();
        motion.init(v, newX, newY, newW, newH, newScaleX, newScaleY, dl, dur, action);
        newestKey++;
        // Keys run 1 to 999998 and then wrap to 0. Add throws if a wrapped key still belongs to an
        // unfinished motion.
        if (newestKey >= 999999) { newestKey = 0; }
        motionDict.Add(newestKey, motion);
    }

    /// <summary>
    /// The frame's centre cx, cy is used as the view's X, Y target.
    /// </summary>
    public void ChangeView(View v, Frame f, float dl, float dur, UnityAction action) {
        ChangeView(v, f.cx, f.cy, f.w, f.h, dl, dur, action);
    }
}
