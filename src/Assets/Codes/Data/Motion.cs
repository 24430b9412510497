/*
 * Represents one animation of a View toward a target position, size and scale. init stores the
 * targets and the total change from the view's current values. Each move adds the share
 * dTime/duration of that total to the view's present values, so the steps add up linearly. The
 * caller advances passedTime. isDone compares that time minus the delay with the duration, and end
 * snaps to the exact targets to absorb rounding and last-frame overshoot.
 */
using UnityEngine;
using UnityEngine.Events;

public class Motion {
    public View view;
    public float targetScaleX;
    public float targetScaleY;
    public float differenceScaleX;
    public float differenceScaleY;
    public float targetW;
    public float targetH;
    public float differenceW;
    public float differenceH;
    public float targetX;
    public float targetY;
    public float distanceX;
    public float distanceY;
    public float delay;
    public float duration;
    public float passedTime;
    public UnityAction finishAction;

    public void init(View v, float newX, float newY, float newW, float newH, float newScaleX, float newScaleY,
        float dl, float dur, UnityAction action) {
        view = v;
        targetX = newX;
        targetY = newY;
        targetW = newW;
        targetH = newH;
        targetScaleX = newScaleX;
        targetScaleY = newScaleY;
        delay = dl;
        duration = dur;
        finishAction = action;
        // The deltas are taken once here; if other code changes the view between frames, the path
        // shifts, but end still lands on the stored targets.
        distanceX = newX - v.X;
        distanceY = newY - v.Y;
        differenceW = newW - v.W;
        differenceH = newH - v.H;
        differenceScaleX = newScaleX - v.ScaleX;
        differenceScaleY = newScaleY - v.ScaleY;
        passedTime = 0;
    }

    public void move(float dTime) {
        // With duration 0.5 and a 0.1 frame, d is 0.2, so each such frame moves 20% of each total
        // change, and five frames cover it all.
        float d = dTime / duration;
        float x = view.X + distanceX * d;
        float y = view.Y + distanceY * d;
        float w = view.W + differenceW * d;
        float h = view.H + differenceH * d;
        float scaleX = view.ScaleX + differenceScaleX * d;
        float scaleY = view.ScaleY + differenceScaleY * d;
        view.ResetFrame(x, y, w, h);
        view.gameObject.transform.localScale = new Vector3(scaleX, scaleY, 1);
    }

    public bool isDone() {
        // With delay 0.2 and duration 0.5, this becomes true once passedTime reaches 0.7.
        return passedTime - delay >= duration;
    }
    public void end() {
        view.ResetFrame(targetX, targetY, targetW, targetH);
        view.gameObject.transform.localScale = new Vector3(targetScaleX, targetScaleY, 1);
    }
}
