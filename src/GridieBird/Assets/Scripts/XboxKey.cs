/*
 * Maps Xbox controller button names to Unity's generic joystick button key codes 0 to 7, for use
 * in key input checks.
 */
using UnityEngine;

public struct XboxKey {
	public static KeyCode A = KeyCode.JoystickButton0;
	public static KeyCode B = KeyCode.JoystickButton1;
	public static KeyCode X = KeyCode.JoystickButton2;
	public static KeyCode Y = KeyCode.JoystickButton3;
	public static KeyCode LB = KeyCode.JoystickButton4;
	public static KeyCode RB = KeyCode.JoystickButton5;
	public static KeyCode View = KeyCode.JoystickButton6;
	public static KeyCode Menu = KeyCode.JoystickButton7;
}
