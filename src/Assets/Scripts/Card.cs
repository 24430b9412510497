/*
 * Describes one card. init fills the text and picture id from the "card" table in Data.all, looked
 * up by Id, but only for unlocked cards; locked cards get a fixed text. The "texts" entry is split
 * on '/' into lines and its bracketed tokens are replaced with language strings or literal
 * characters. The "pic" entry is trimmed, and blank becomes null. A missing table, row or key
 * leaves that field at its default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Card {
    public string Id = string.Empty;
    public bool unlocked = false;
    public string text = string.Empty;
    public string picId = string.Empty;
    public string levelName = "1-1";
    public void init(string Id, bool unlocked, string levelName) {
        this.Id = Id;
        this.levelName = levelName;
        this.unlocked = unlocked;
        if (unlocked) {
            if (Data.all.ContainsKey("card")) {
                if (Data.all["card"].lineDict.ContainsKey(Id)) {
                    Dictionary<string, string> willUse = Data.all["card"].lineDict[Id];
                    if (willUse.ContainsKey("texts")) {
                        string str = willUse["texts"];
                        string[] strs = str.Split('/');
                        // For example, "a/b" becomes "a" and "b" on two lines.
                        string joinStr = string.Join("\n", strs);
                        joinStr = joinStr.Replace("[start]", Language.CardStart);
                        joinStr = joinStr.Replace("[climb]", Language.CardClimb);
                        joinStr = joinStr.Replace("[constant]", Language.CardConstant);
                        joinStr = joinStr.Replace("[comma]", ",");
                        // The replacement runs after the split, so "[divide]" yields a literal '/'
                        // instead of a line break.
                        joinStr = joinStr.Replace("[divide]", "/");
                        joinStr = joinStr.Replace("[line]", "--------------------");
                        text = joinStr;
                    }
                    if (willUse.ContainsKey("pic")) {
                        picId = willUse["pic"].Trim();
                        // A blank pic becomes null, while a row with no "pic" key keeps the
                        // empty-string default, so callers can see either.
                        if(picId==string.Empty) { picId = null; }
                    }
                }
            }
        } else {
            text = "Card locked.";
        }
    }
}
