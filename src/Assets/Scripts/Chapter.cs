/*
 * Loads the current chapter's areas from a file chosen by the world prefix and idx. It adds coin
 * positions from a companion Coin file to each area's entity string and records the grid span. idx
 * is static, restored from PlayerPrefs on first use and saved whenever nextChapter or changeTo
 * moves it. Those two methods only change idx, so loadChapter must run afterwards to rebuild
 * areaDict.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chapter {
    public static int idx = LoadIdx();//获取当前的idx
    public static string Id = string.Empty;

    public static Dictionary<Coor, Area> areaDict = new Dictionary<Coor, Area>();
    public static int nAreaCol = 0;//章节的坐标规模
    public static int nAreaRow = 0;
    public static void loadChapter() {
        // With prefix "A" and idx 3 the id is "A3", the areas come from "Data/Chapter/A/A3" and
        // the coins from "Data/Chapter/A/A3Coin".
        string previewId = World.Now().chapterPrefix + idx.ToString();//get id in world
        string path = "Data/Chapter/" + World.Now().chapterPrefix + "/";//章节json地址。
        Dictionary<Coor, HashSet<string>> coinDict = readCoinFrom(path + previewId + "Coin");//金币集合，读取自路径为path+id+"Coin"的文件。
        // If the chapter file is missing nothing is reset, so Id, areaDict and the sizes keep
        // their previous values.
        if (ReadFile.Exist(path + previewId)) {
            int minCol = 999999;
            int minRow = 999999;
            int maxCol = -999999;
            int maxRow = -999999;
            Id = previewId;
            areaDict.Clear();
            Dictionary<string, Dictionary<string, string>> dataDict = ReadFile.ReadFileToFileContent(path + previewId).lineDict;//json的本质为多维字典的具象化。
            //以下为对使用的Json文件处理的核心部分。
            foreach (var value in dataDict.Values) {
                //每个value对应了json文件中的一个area，它本身也是一个字典。
                int areaCol = int.Parse(value["areaCol"]);
                // int.Parse throws on a non-numeric value, and a missing key throws from the
                // dictionary indexer.
                int areaRow = int.Parse(value["areaRow"]);
                Coor areaCoor = new Coor(areaCol, areaRow);
                // The ?? only replaces a null value; a missing "entities" key still throws.
                string entityString = value["entities"] ?? string.Empty;
                //将Json中的"entities"记录的实体坐标及信息，赋给entityString备用。
                if (coinDict.ContainsKey(areaCoor)) {
                    foreach (var e in coinDict[areaCoor]) {
                        // Each coin is appended as one more "/"-separated entity whose info type
                        // is coin.
                        entityString += "/" + e + ":coin";//为areaCoor位置的字符串添加金币。
                    }
                }
                //entities所包含的是多个实体字符串，每个含有一个坐标和若干信息。
                Area area = new Area(areaCoor, entityString);
                //此时area对象中包含了entityString中的内容。
                //将每个area与其坐标一同存入字典。
                areaDict[areaCoor] = area;
                // A repeated area coordinate replaces the earlier area but still counts toward the
                // bounds.
                if (areaCoor.col < minCol) { minCol = areaCoor.col; }
                if (areaCoor.row < minRow) { minRow = areaCoor.row; }
                if (areaCoor.col > maxCol) { maxCol = areaCoor.col; }
                if (areaCoor.row > maxRow) { maxRow = areaCoor.row; }
            }
            // This is a span, not a count: areas only at columns 2 and 5 give nAreaCol 4.
            nAreaCol = maxCol - minCol + 1;
            nAreaRow = maxRow - minRow + 1;
        }
    }
    /// <summary>
    /// Returns an empty map when the coin file is missing. Each area's coors string is split on "/"
    /// into a set, so repeats collapse, and an area listed twice is merged with UnionWith. An empty
    /// coors value gives a set holding one empty string.
    /// </summary>
    private static Dictionary<Coor, HashSet<string>> readCoinFrom(string coinFileId) {
        //开始构造金币的操作。
        Dictionary<Coor, HashSet<string>> coinTemp = new Dictionary<Coor, HashSet<string>>();
        if (ReadFile.Exist(coinFileId)) {
            Dictionary<string, Dictionary<string, string>> dataDict = ReadFile.ReadFileToFileContent(coinFileId).lineDict;
            foreach (var value in dataDict.Values) {//遍历Coin文件中的每个area，读取其坐标与该area内所有金币的坐标。
                int areaCol = int.Parse(value["areaCol"]);
                int areaRow = int.Parse(value["areaRow"]);
                Coor areaCoor = new Coor(areaCol, areaRow);
                string coorsString = value["coors"] ?? string.Empty;
                string[] coors = coorsString.Split('/');
                HashSet<string> colAndRowDotList = new HashSet<string>(coors);
                if (coinTemp.ContainsKey(areaCoor)) {
                    coinTemp[areaCoor].UnionWith(colAndRowDotList);
                } else
                    coinTemp[areaCoor] = colAndRowDotList;
            }
        }
        return coinTemp;
    }
    public static void nextChapter() {
        string prefix = World.Now().chapterPrefix;//get prefix form world
        string nextChapterId = prefix + (idx + 1).ToString();//下一章节的id
        // The existence of the next file decides the step: with idx 4 and no "A5" file, idx goes
        // back to 1 and the world advances.
        if (ReadFile.Exist("Data/Chapter/" + prefix + "/" + nextChapterId)) {
            idx += 1;
        } else {
            idx = 1;
            World.NextWorld();
        }
        // Saved so that LoadIdx restores it in a later session.
        PlayerPrefs.SetInt("Chapter.idx", idx);
        PlayerPrefs.Save();
    }
    public static void changeTo(int newIdx) {
        // Clamps into 1..Level.ChapterCountPerWorld, so 0 becomes 1.
        if (newIdx < 1) { idx = 1; }
        else if (newIdx > Level.ChapterCountPerWorld) { idx = Level.ChapterCountPerWorld; }
        else
            idx = newIdx;
        PlayerPrefs.SetInt("Chapter.idx", idx);
        PlayerPrefs.Save();
    }
    private static int LoadIdx() {
        if (PlayerPrefs.HasKey("Chapter.idx")) return PlayerPrefs.GetInt("Chapter.idx");
        return 1;
    }
    public static void LogAreaDict() {
        foreach (var item in areaDict) {
            // Writes one log entry per area, listing each entity as its coordinate, then
            // ":type|detail" for every info, then "/".
            string str = "Area " + item.Key.String() + "\n";
            foreach (var item2 in item.Value.entityDict) {
                str += item2.Key.String();
                foreach (var item3 in item2.Value.infos) {
                    str += ":" + item3.type + "|" + item3.detail;
                }
                str += "/";
            }
            Debug.Log(str);
        }
    }
}
