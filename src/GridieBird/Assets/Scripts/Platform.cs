/*
 * Holds the current target platform in a static field that defaults to TV, with one boolean
 * shortcut for each platform value tested.
 */
using UnityEngine;
using UnityEngine.UI;


public class Platform{
	public static PlatformType type = PlatformType.TV;
	public static bool isMobile {
		get {
			return type == PlatformType.Mobile;
		}
	}
	public static bool isSteam {
		get {
			return type == PlatformType.Steam;
		}
	}
	public static bool isXbox {
		get {
			return type == PlatformType.Xbox;
		}
	}
	public static bool isTV {
		get {
			return type == PlatformType.TV;
		}
	}

}
