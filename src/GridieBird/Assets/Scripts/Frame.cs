/*
 * An axis-aligned rectangle stored as its center and size, with derived edges, point and overlap
 * tests, and a classifier that reports which side of another rectangle this one rests against.
 * Each edge lies half the width or height from the center, and Sht and Lng give the shorter and
 * longer side. The touch tolerances are fractions of the other rectangle's shorter side.
 */
using UnityEngine;

public struct Frame {
	public float cx;
	public float cy;
	public float w;
	public float h;

	public Frame(float cx, float cy, float w, float h){
		this.cx = cx;
		this.cy = cy;
		this.w = w;
		this.h = h;
	}
	public float MaxX {
		get{ return cx + w * 0.5f;}
	}
	public float MinX{
		get{ return cx - w * 0.5f;}
	}
	public float MaxY{
		get{ return cy + h * 0.5f;}
	}
	public float MinY{
		get{ return cy - h * 0.5f;}
	}
	public float Sht{
		get{ return Mathf.Min (w, h);}
	}
	public float Lng{
		get{ return Mathf.Max (w, h);}
	}
	public Frame convertFrom(View v){
		return new Frame (this.cx + v.X, this.cy + v.Y, this.w, this.h);
	}
	public void Print(){
		Debug.Log (cx + "," + cy + "," + w + "," + h);
	}
	public bool contains(float x, float y){
		// Edges count as inside, so a point exactly on MaxX returns true.
		if (x > MaxX) return false;
		if (x < MinX) return false;
		if (y > MaxY) return false;
		if (y < MinY) return false;
		return true;
	}
	public bool intersects(Frame rect){
		
		// x intersects?
		float dx = Mathf.Abs (cx - rect.cx);
		// This compares the center distance with the sum of the half sizes on each axis. For
		// example, centers 10 apart with widths 8 and 12 give a half-sum of 10, which is not
		// greater, so frames whose edges just touch count as intersecting.
		if (dx > this.w / 2 + rect.w / 2) {
			return false;
		}
		
		// y intersects?
		float dy = Mathf.Abs(cy - rect.cy);
		if (dy > this.h / 2 + rect.h / 2) {
			return false;
		}

		return true;
	}
	public Frame changedBy(float dx, float dy){
		return new Frame (cx + dx, cy + dy, w, h);
	}
	public static Frame Zero(){
		return new Frame (0, 0, 0, 0);
	}
	public TouchType touch (Frame rect, float gap, float overlap){
		
		// With rect 2 by 4 and the default 0.05, both tolerances are 0.1 units.
		float realGap = gap * rect.Sht;
		float realOv = overlap * rect.Sht;

		Frame other = this;

		// Vertical contact is tested first and needs this frame's center to be more than realOv
		// inside rect's widened horizontal span. top means this frame's bottom edge lies between
		// rect's center and realGap above rect's top edge.
		if (other.cx > rect.MinX - other.w * 0.5 + realOv && other.cx < rect.MaxX + other.w * 0.5 - realOv) {
			if (other.MinY < rect.MaxY + realGap && other.MinY > rect.cy) {
				return TouchType.top;
			}

			if (other.MaxY > rect.MinY - realGap && other.MaxY < rect.cy) {
				return TouchType.bottom;
			}
		}

		// Horizontal sides are reached only when no vertical contact was found. left means this
		// frame's right edge lies between realGap outside rect's left edge and rect's center.
		if (other.cy > rect.MinY - other.h * 0.5 + realOv && other.cy < rect.MaxY + other.h * 0.5 - realOv) {

			if (other.MaxX > rect.MinX - realGap && other.MaxX < rect.cx) {
				return TouchType.left;
			}

			if (other.MinX < rect.MaxX + realGap && other.MinX > rect.cx) {
				return TouchType.right;
			}
		}

		return TouchType.none;
	}
	public TouchType touch(Frame rect){
		return touch (rect, 0.05f, 0.05f);
	}
	public TouchType touch(View view){
		return touch (view.Frame);
	}
}
