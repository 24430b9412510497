/*
 * Keeps static coin state: a pool of unused coin positions, each an area coordinate plus entity
 * coordinate, and an active list drawn from that pool. generateRandomCoins moves random pool
 * entries into the active list. coinIsActive and deActivateCoin look pairs up there, and clear
 * resets the count and both lists. now is the separate collected count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Coin {
    public static int now = 0;//当前
    public static int passLevelCoinAmount = 20;
    public static int gainCardCoinAmount = 20;
    public static int allCoinAmount = 20;
    public static List<Coor2> unusedCoinAreaCoorAndCoors = new List<Coor2>();//Area坐标+自身坐标
    public static List<Coor2> activeCoinAreaCoorAndCoors = new List<Coor2>();//同上，Area坐标+自身坐标
    public static void increase() {
        now++;
    }
    public static void clear() {
        now = 0;
        unusedCoinAreaCoorAndCoors.Clear();
        activeCoinAreaCoorAndCoors.Clear();
    }
    public static void generateRandomCoins() {
        // With 25 unused and allCoinAmount 20, 20 are picked at random and 5 stay unused. With
        // only 12 unused, all 12 move and the loop ends on an empty pool.
        while (activeCoinAreaCoorAndCoors.Count < allCoinAmount && unusedCoinAreaCoorAndCoors.Count > 0) {
            //active不足且unused中还有金币时，不断随机从unused中挑金币编入active。
            int r = Random.Range(0, unusedCoinAreaCoorAndCoors.Count);
            Coor2 cac = unusedCoinAreaCoorAndCoors[r];//在unused中挑出一个金币。
            activeCoinAreaCoorAndCoors.Add(cac);
            unusedCoinAreaCoorAndCoors.RemoveAt(r);
        }
        // This only logs; the coins stay as generated.
        if (activeCoinAreaCoorAndCoors.Count < gainCardCoinAmount) {
            Debug.Log("Coin not enough!");
        }
    }
    public static bool coinIsActive(Coor areaCoor, Coor entityCoor) {
        foreach (var item in activeCoinAreaCoorAndCoors) {
            if (item.a == areaCoor && item.b == entityCoor) { return true; }
        }
        return false;
    }

    public static void deActivateCoin(Coor areaCoor, Coor entityCoor) {
        for (int i = 0; i < activeCoinAreaCoorAndCoors.Count; i++) {
            Coor2 cac = activeCoinAreaCoorAndCoors[i];
            if (cac.a == areaCoor && cac.b == entityCoor) {
                // Only the first matching pair is removed, and breaking right after RemoveAt
                // avoids walking indexes that just shifted.
                activeCoinAreaCoorAndCoors.RemoveAt(i);
                break;
            }
        }
    }
}
/// <summary>
/// In Coin's lists, a holds the area coordinate and b the entity coordinate within that area.
/// </summary>
public struct Coor2 {
    public Coor a;
    public Coor b;
    public Coor2(Coor a, Coor b) {
        this.a = a;
        this.b = b;
    }
}
