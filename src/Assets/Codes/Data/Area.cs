/*
 * Parses one area's entity string into Entity objects keyed by their cell coordinate, all inside
 * the constructor. Entries are separated by '/'. Each entry is split on ':' into a coordinate
 * token and info tokens, and resolveInfos splits each info token on '|' into type and detail.
 * While building each entity, the constructor also refills its rounds from a round info. It sets
 * isStartArea and startCoor when the first info is a start, and marks coins the same way.
 */
using System.Collections.Generic;
using UnityEngine;

// json->Area->Entity
public class Area {
    //是否是起始Area
    public bool isStartArea = false;
    //Area的位置
    public Coor coor = Coor.Zero();
    //Area内所有Entity的坐标与Entity的字典
    public Dictionary<Coor, Entity> entityDict = new Dictionary<Coor, Entity>();
    //start entity 的坐标
    public Coor startCoor = Coor.Zero();
    //Area构造器，根据coor（自带）和infoString（输入）
    public Area(Coor coor, string entityInfo) {
        this.coor = coor;
        //例如infoString为"00:guild|这是第一个实体的信息:4^13.0.3.20^7/03:co|222.2:^-2^-8/41:start"。
        string[] entityStrArray = entityInfo.Split('/');
        //因此entityStrArray为"00:guild|这是第一个实体的信息:4^13.0.3.20^7"，"03:co|222.2:^-2^-8"，"41:start"(这三个String为一个数组)。
        foreach (var entityStr in entityStrArray) {
            //entityStr="00:guild|这是第一个实体的信息:4^13.0.3.20^7"。
            if (entityStr == string.Empty) { continue; }
            List<string> infoStrList = new List<string>(entityStr.Split(':'));
            //infoStrList为{"00","guild|这是第一个实体的信息","4^13.0.3.20^7"}。
            string entityCoor = infoStrList[0];
            infoStrList.RemoveAt(0);
            //去头后，infoStrList为{"guild|这是第一个实体的信息","4^13.0.3.20^7"}。
            string entityColStr = entityCoor.Substring(0, 1);
            string entityRowStr = entityCoor.Substring(entityCoor.Length - 1, 1);
            //实体坐标的首尾两个字符分别取出，作为列与行。
            Coor entityC = new Coor(int.Parse(entityColStr), int.Parse(entityRowStr));
            //实体坐标确定。
            var infos = resolveInfos(infoStrList.ToArray());
            //该实体的信息被逐步解读。
            Entity e = new Entity(entityC, infos);
            //实体被构造，本分支最核心部分。
            entityDict[entityC] = e;
            //将实体坐标与实体一同存入字典。
            foreach (EntityInfo info in infos) {
                //先看种类是否为轮数
                if (info.type == EntityType.round) {
                    //"轮数"的分割符为^。将"轮数"的详情分割并存储，因此轮数比较复杂的情况可以正确表现。
                    string[] roundStrs = info.detail.Split('^');
                    // Clearing first makes the parsed list replace any rounds the Entity already
                    // held. For example, detail "3^5" yields rounds [3, 5], and an empty piece
                    // such as in "3^" makes int.Parse throw.
                    e.rounds.Clear();
                    foreach (var rs in roundStrs)
                        e.rounds.Add(int.Parse(rs));
                    //解决后跳出foreach
                    break;
                }
            }
            //下方为对起点以及金币的单独判断。
            if (infos.Length > 0) {
                //若存在Entity信息（所有Entity先被解析为infos再对其分情况处理）
                if (infos[0].type == EntityType.start) {
                    //若第一个信息为起点，则使用以下两行记录起点信息供之后使用。
                    isStartArea = true;
                    // If several entries start with a start info, the last one parsed sets
                    // startCoor.
                    startCoor = entityC;
                }
                if (infos[0].type == EntityType.coin) {
                    //若第一个信息为金币，则将该实体标记为金币。
                    e.isCoin = true;
                }
            }
        }
    }
    /// <summary>
    /// Turns each string into one EntityInfo, in order. The type is the text before the first '|'
    /// and the detail is the next piece only, so "a|b|c" gives type "a" and detail "b". With no
    /// '|', the detail stays empty.
    /// </summary>
    private static EntityInfo[] resolveInfos(string[] arr) {
        List<EntityInfo> result = new List<EntityInfo>();
        //比如：arr为{"guild|这是第一个实体的信息","4^13.0.3.20^7"}。
        foreach (string str in arr) {
            EntityInfo info;
            info = new EntityInfo();
            //str为"guild|这是第一个实体的信息"或"4^13.0.3.20^7"。
            string[] strs = str.Split('|');
            //strs为{"guild"，"这是第一个实体的信息"}。
            info.type = strs[0];
            //前者属于重要字段info.type。
            info.detail = string.Empty;
            if (strs.Length >= 2) {
                //若为后者，则属于字段info.detail。
                info.detail = strs[1];
            }
            result.Add(info);
        }
        return result.ToArray();
    }
}
