/*
 * Entity pairs a coordinate with its EntityInfo entries and a set of round numbers. EntityType
 * holds the type names that EntityInfo.type is compared against, as gearIdAndPuzzleId does for
 * gear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Entity {
	public Coor coor;
	public EntityInfo[] infos;
	public bool isCoin;
	public HashSet<int> rounds;
    //构造方法
    public Entity(Coor coor, EntityInfo[] infos) {
        //rounds默认为1、2、3。
        this.rounds = new HashSet<int> { 1, 2, 3 };
        // isCoin is not set here, so it stays false until a caller sets it.
        this.coor = coor;
        this.infos = infos;
    }
}
public struct EntityType {
    public static string start = "start";
    public static string end = "end";
    public static string coin = "coin";
    public static string guide = "guide";
    public static string grid = "grid";
    public static string xGrid = "xGrid";
    public static string yGrid = "yGrid";
    public static string gear = "gear";
    public static string round = "round";
    public static string gravity = "gravity";
	public static string expander = "expander";
	public static string shrinker = "shrinker";
    public static string normalizer = "normalizer";
	public static string notClearable = "notClearable";
}
public struct String2 {
	public string a;
	public string b;
	public String2(string a, string b) {
		this.a = a;
		this.b = b;
	}
}
public struct EntityInfo {//核心数据结构在此。
	public string type;
	public string detail;
	private EntityInfo(string t, string d) {
		type = t;
		detail = d;
	}
	/// <summary>
	/// Unlike default(EntityInfo), whose fields are null, this starts both fields as empty strings.
	/// </summary>
	public static EntityInfo newInfo() {
		return new EntityInfo(string.Empty, string.Empty);
	}
    // 获得齿轮id与谜题id。
    public String2 gearIdAndPuzzleId() {
        if (type == EntityType.gear) {
            // detail is read as gearType^puzzleId^paramId^digitIdx. For example, "a^b^c" gives
            // gear id "a.c.0", with digitIdx defaulting to "0", and puzzle id "b".
            string[] strs = detail.Split('^');
            string gearType = ExpandArray.strAt(strs, 0);
            string puzzleId = ExpandArray.strAt(strs, 1);
            string paramId = ExpandArray.strAt(strs, 2);
            string digitIdx = ExpandArray.strAt(strs, 3) == string.Empty ? "0" : ExpandArray.strAt(strs, 3);
            string gearId = gearType +"."+ paramId + "." + digitIdx;
            return new String2(gearId, puzzleId);
        }
        // Any type other than gear yields two empty strings.
        return new String2(string.Empty, string.Empty);
    }
}
