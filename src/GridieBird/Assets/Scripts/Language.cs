/*
 * Holds the chosen UI language and whether the player has picked one, both as static bools. They
 * are loaded from PlayerPrefs when the class is first used and saved back on every change. Each
 * string property reads isChinese at call time to choose Chinese or English text. Most properties
 * also check Platform flags to add key or button hints that match the bindings in Key. Callers
 * should read these properties again after SetLanguage rather than caching the strings.
 */
using System;
using UnityEngine;

public class Language{
	
	/// <summary>
	/// A missing preference means English. PlayerPrefs has no bool type, so the flag is stored as
	/// int 1 or 0.
	/// </summary>
	public static bool isChinese = Language.LoadIsChinese ();
	private static bool LoadIsChinese (){
		if (PlayerPrefs.HasKey ("Language.isChinese")) {
			int num = PlayerPrefs.GetInt ("Language.isChinese");
			return num == 1;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Save flushes the preference right away instead of waiting for the application to quit.
	/// </summary>
	public static void SetLanguage(bool toChinese){
		isChinese = toChinese;
		PlayerPrefs.SetInt ("Language.isChinese", isChinese ? 1 : 0);
		PlayerPrefs.Save ();
	}
	public static void ChangeLanguage(){
		SetLanguage (!isChinese);
	}

	/// <summary>
	/// A missing key means false. Determine only ever sets it to true, and nothing here resets it.
	/// </summary>
	public static bool determined = Language.LoadDetermined ();
	private static bool LoadDetermined(){
		if (PlayerPrefs.HasKey ("Language.determined")) {
			int num = PlayerPrefs.GetInt ("Language.determined");
			return num == 1;
		} else {
			return false;
		}
	}
	public static void Determine(){
		determined = true;
		PlayerPrefs.SetInt ("Language.determined", 1);
		PlayerPrefs.Save ();
	}


	/// <summary>
	/// Both language labels are shown in their own language whatever isChinese is. Xbox puts the
	/// button glyph before the text and Steam after it, matching Key's Chinese (C, XboxKey.A) and
	/// English (E, XboxKey.B) entries.
	/// </summary>
	public static string ChineseButtonString{
		get{
			if (Platform.isXbox) {
				return "Ⓐ简体中文";
			}
			if (Platform.isSteam) {
				return "简体中文Ⓒ";
			}
			return "简体中文";
		}
	}
	public static string EnglishButtonString{
		get{
			if (Platform.isXbox) {
				return "ⒷEnglish";
			}
			if (Platform.isSteam) {
				return "EnglishⒺ";
			}
			return "English";
		}
	}

	/// <summary>
	/// Any platform that is neither Xbox nor mobile, Steam included, gets the keyboard wording.
	/// </summary>
	public static string TapToStart {
		get {
			if (Platform.isXbox) {
				return isChinese ? "Ⓐ开始" : "ⒶStart";
			}
			if (Platform.isMobile) {
				return isChinese ? "点击开始" : "Tap to start";
			} else {
				return isChinese ? "按回车键⏎开始" : "Press ENTER Key ⏎ to Start";
			}
		}
	}
	/// <summary>
	/// This shows the language the player would switch to. Example: with isChinese true on a
	/// non-mobile, non-Xbox platform it returns "English" followed by the Ⓛ hint, matching
	/// KeyCode.L for Language in Key.
	/// </summary>
	public static string ToLanguage {
		get {
			if (Platform.isXbox) {
				return "RB " + (Language.isChinese ? "English" : "中文");
			} else {
				string additionalSymbol = Platform.isMobile ? string.Empty : "Ⓛ";
				return (isChinese ? "English" : "中文") + additionalSymbol;
			}
		}
	}
	public static string Version {
		get {
			return isChinese ? "版本" : "Version";
		}
	}
	public static string DesignProgrammingArt{
		get{ 
			return isChinese ? "策划/程序/美术" : "Design/Programming/Art";
		}
	}
	public static string Music {
		get {
			return isChinese ? "音乐" : "Music";
		}
	}
	public static string SpecialThanks{
		get{ 
			return isChinese ? "特别感谢" : "Special thanks";
		}
	}
	public static string TapToReturn{
		get{ 
			if (Platform.isXbox) {
				return isChinese ? "Ⓑ 返回" : "Ⓑ Return";
			}
			if (Platform.isMobile) {
				return isChinese ? "点击返回" : "Tap to return";
			} else {
				return isChinese ? "按回车键⏎返回" : "Press ENTER Key ⏎ to return";
			}
		}
	}
	/// <summary>
	/// This is empty on Xbox, matching Key, where Quit has no controller code.
	/// </summary>
	public static string QuitString {
		get {
			if (Platform.isXbox) {
				return string.Empty;
			}
			return isChinese ? "退出Ⓠ" : "QuitⓆ";
		}
	}
	/// <summary>
	/// This returns an image name, not display text.
	/// </summary>
	public static string TitleImageName{
		get{ 
			return isChinese ? "titleCN" : "title";
		}
	}
	public static string Exit {
		get {
			string additionalSymbol = Platform.isMobile ? string.Empty : "Ⓔ";
			return (isChinese ? "退出" : "Exit") + additionalSymbol;
		}
	}
	public static string Restart {
		get {
			string additionalSymbol = Platform.isMobile ? string.Empty : "Ⓡ";
			return (isChinese ? "重玩" : "Restart")+ additionalSymbol;
		}
	}
	public static string Resume {
		get {
			string additionalSymbol = Platform.isMobile ? string.Empty : "⏎";
			return (isChinese ? "继续" : "Resume") + additionalSymbol;
		}
	}
	public static string MusicSymbol{
		get {
			
			if (Platform.isXbox) {
				return string.Empty;
			} else {
				return (Platform.isMobile ? string.Empty : "Ⓜ") + "♬";
			}
		}
	}
	public static string MusicCross{
		get{ 
			if (Platform.isXbox) {
				return string.Empty;
			} else {
				return (Platform.isMobile ? string.Empty : "    ") + "✕";
			}
		}
	}
	public static string ReturnSymbol {
		get {
			if (Platform.isSteam) {
				return "◀Esc";
			}
			if (Platform.isXbox) {
				return "◀Ⓑ";
			}
			return "⇦";
		}
	}
	public static string PauseSymbol {
		get {
			if (Platform.isXbox) {
				return "≡";
			}
			if (Platform.isMobile) {
				return "Ⅱ";
			}
			return "Ⓟ";
		}
	}

	/// <summary>
	/// The filled or hollow dot reflects Sound.on when the property is read, so the label must be
	/// read again after toggling sound.
	/// </summary>
	public static string XboxMenuString { 
		get {
			string soundStr = Sound.on ? "●" : "○";
			return isChinese ? "Ⓧ声音"+soundStr+"    Ⓨ更多信息" : "ⓍSound"+soundStr+"    ⓎInfo";
		}
	}
	public static string XboxPlayString {
		get {
			return isChinese ? "Ⓐ跳/行动    Ⓨ缩放    ≡暂停" : "ⒶJump/Action    ⓎZoom    ≡Pause";
		}
	}
	public static string XboxPauseString {
		get {
			string soundStr = Sound.on ? "●" : "○";
			return isChinese ? "Ⓑ 继续\nⓍ 声音"+soundStr+"\nLB 退出\nRB 重玩" : "Ⓑ Resume\nⓍ Sound"+soundStr+"\nLB Exit\nRB Restart";
		}
	}
	/// <summary>
	/// The Steam text names the L and K keys, which appear in Key's Zoom and Action entries.
	/// </summary>
	public static string CardStart {
		get {
			if (Platform.isMobile) {
				return isChinese ? "提示\n\n双击屏幕可缩放\n\n收集20个π币\n并站到五角星方块上\n点击◉即完成关卡" : "Tips\n\nDouble tap screen \nto zoom in/out\n\nCollect 20 coins and\n stand on the star grid\nthen tap ◉ to win";
			}
			if (Platform.isSteam) {
				return isChinese ? "提示\n\nL键缩放\n\n收集20个π币\n并站到五角星方块上\n按K键即完成关卡" :"Tips\n\nPress L \nto zoom in/out\n\nCollect 20 coins and\n stand on the star grid\nthen tap K to win";
			}
			return isChinese ? "提示\n\n收集20个π币\n并站到五角星方块上\n点击Ⓐ即完成关卡" : "Tips\n\nCollect 20 coins and\n stand on the star grid\nthen tap Ⓐ to win";
		}
	}
	public static string CardClimb {
		get {
			return isChinese ? "距离太远或太高\n都无法攀爬" : "Can not climb\n if the target grid is\n too far or too high";
		}
	}
	public static string CardConstant {
		get {
			return isChinese ? "C为常数" : "C for constant";
		}
	}
	public static string Win {
		get {
			return isChinese ? "关卡完成！" : "Level Completed!";
		}
	}
	/// <summary>
	/// Here Steam gets the keyboard wording and the fallback is the tap wording, the reverse of
	/// TapToStart's fallback.
	/// </summary>
	public static string TapToContinue {
		get {
			if (Platform.isSteam) {
				return isChinese ? "按回车键⏎继续" : "Press ENTER Key ⏎ to continue";
			}
			if (Platform.isXbox) {
				return isChinese ? "Ⓐ继续" : "ⒶContinue";
			}
			return isChinese ? "点击继续" : "Tap to continue";
		}
	}
	public static string Trial {
		get {
			return isChinese ? "此版本为试玩版\n本关不可玩" : "This is a trial version,\nthis level is unplayable.";
		}
	}
}
