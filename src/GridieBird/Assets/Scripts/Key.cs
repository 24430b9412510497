/*
 * Maps logical key types to arrays of key codes and reports whether a press, release or hold of
 * any mapped code happened this frame, using Unity's Input. On Xbox, direction queries go first
 * through the analog stick axes. A shared static latch (joystickIsActivated with joystickKeyType)
 * turns stick deflection into one-off down and up events. Key codes are returned only when
 * Platform.isSteam or Platform.isXbox is set. On any other platform the list is empty, so every
 * keyboard check here returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class Key {
	
	/// <summary>
	/// The latch is shared by all direction queries. A stick Down sets it and the matching Up
	/// clears it, so only one direction is latched at a time.
	/// </summary>
	public static bool joystickIsActivated = false;
	/// <summary>
	/// This is the direction that set the latch. Only an Up query for this same type clears it.
	/// </summary>
	static KeyType joystickKeyType;
	
	/// <summary>
	/// Several types share codes, such as Escape for Return, Pause and Resume. One press can
	/// therefore satisfy several checks in the same frame. Quit has no controller entry.
	/// </summary>
	private static Dictionary<KeyType, KeyCode[]> keyDict = new Dictionary<KeyType, KeyCode[]>{
		{KeyType.Chinese, new KeyCode[]{ KeyCode.C, XboxKey.A}},
		{KeyType.English, new KeyCode[]{KeyCode.E, XboxKey.B}},
		{KeyType.Info, new KeyCode[]{KeyCode.I, XboxKey.Y}},
		{KeyType.Sound, new KeyCode[]{KeyCode.M, XboxKey.X}},
		{KeyType.Language, new KeyCode[]{KeyCode.L, XboxKey.RB}},
		{KeyType.Return, new KeyCode[]{KeyCode.Escape, XboxKey.B}},
		{KeyType.Quit, new KeyCode[]{KeyCode.Q}},
		{KeyType.Left, new KeyCode[]{KeyCode.A, KeyCode.LeftArrow}},
		{KeyType.Right, new KeyCode[]{ KeyCode.D, KeyCode.RightArrow }},
		{KeyType.Up, new KeyCode[]{KeyCode.W, KeyCode.UpArrow}},
		{KeyType.Down, new KeyCode[]{KeyCode.S, KeyCode.DownArrow}},
		{KeyType.Action, new KeyCode[]{KeyCode.Space, KeyCode.Return, KeyCode.X, KeyCode.C, KeyCode.J, KeyCode.K, XboxKey.A}},
		{KeyType.Pause, new KeyCode[]{KeyCode.Escape, KeyCode.P, XboxKey.Menu}},
		{KeyType.Zoom, new KeyCode[]{KeyCode.Z, KeyCode.L, XboxKey.Y}},
		{KeyType.Exit, new KeyCode[]{KeyCode.E, XboxKey.LB}},
		{KeyType.Restart, new KeyCode[]{KeyCode.R, XboxKey.RB}},
		{KeyType.Resume, new KeyCode[]{KeyCode.Space, KeyCode.Return, KeyCode.Escape, KeyCode.P, XboxKey.Menu, XboxKey.B, XboxKey.A}}
	};
	public static bool IsDirection(KeyType kType){
		if (kType == KeyType.Up) return true;
		if (kType == KeyType.Down) return true;
		if (kType == KeyType.Left) return true;
		if (kType == KeyType.Right) return true;
		return false;
	}
	/// <summary>
	/// This defaults to release, so a plain Check fires on the frame a key goes up.
	/// </summary>
	public static bool Check (KeyType kType){
		return Check (kType, KeyEvent.Up);
	}
	/// <summary>
	/// A stick counts as pressed past 0.2 on the matching axis. Example: with v = 0.5, a Down query
	/// for Up sets the latch and returns true. Later, with v = 0.1, an Up query for Up clears the
	/// latch and returns true.
	/// </summary>
	public static bool CheckJoystick(KeyType kType, KeyEvent kEvent){
		float h = Input.GetAxis ("Horizontal");
		float v = Input.GetAxis ("Vertical");

		bool joystickIsDown = false;

		if (kType == KeyType.Up && v > 0.2) {
			joystickIsDown = true;
		}
		if (kType == KeyType.Down && v < -0.2) {
			joystickIsDown = true;
		}
		if(kType == KeyType.Right && h > 0.2 ){
			joystickIsDown = true;
		}
		if (kType == KeyType.Left && h < -0.2) {
			joystickIsDown = true;
		}

		if (kEvent == KeyEvent.Up && joystickIsDown == false && joystickIsActivated && joystickKeyType == kType) {
			joystickIsActivated = false;
			return true;
		}
		// The latch must be clear, so a stick held over several frames reports Down only once.
		if (kEvent == KeyEvent.Down && joystickIsDown && joystickIsActivated == false) {
			joystickIsActivated = true;
			joystickKeyType = kType;
			return true;
		}
		if (kEvent == KeyEvent.Hold && joystickIsDown && joystickIsActivated) {
			return true;
		}
		return false;
	}
	public static bool Check(KeyType kType, KeyEvent kEvent){
		// If the stick check returns false, the mapped codes are still polled below.
		if(Platform.isXbox && IsDirection(kType) && CheckJoystick(kType,kEvent)){
			return true;
		}
		KeyCode[] codes = KeyCodesOf (kType);
		switch(kEvent){
		case KeyEvent.Up:
			foreach(KeyCode code in codes){
				if(Input.GetKeyUp(code)){
					return true;
				}
			}
			break;
		case KeyEvent.Down:
			foreach(KeyCode code in codes){
				if(Input.GetKeyDown(code)){
					return true;
				}
			}
			break;
		case KeyEvent.Hold:
			foreach(KeyCode code in codes){
				if(Input.GetKey(code)){
					return true;
				}
			}
			break;
		default:
			return false;
		}
		return false;
	}
	/// <summary>
	/// A type missing from keyDict yields an empty array, so the loops in Check never run and the
	/// result is false.
	/// </summary>
	private static KeyCode[] KeyCodesOf(KeyType kType){
		if(Platform.isSteam || Platform.isXbox) {
			if (keyDict.ContainsKey (kType)) {
				return keyDict [kType];
			}
		}
		return new KeyCode[]{};
	}
}
