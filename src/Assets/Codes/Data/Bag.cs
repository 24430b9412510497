/*
 * Keeps a static, program-wide first-in-first-out queue of items. pushItem appends at the end and
 * popItem takes from the front, returning null when empty. Pushing never checks capacity.
 * isOverflow only reports true once the count exceeds 3, i.e. at 4 items. contains matches by type
 * and valueString rather than by reference.
 */
using System.Collections.Generic;

public class Bag {
    private static int capacity = 3;//可装指令的数量
    public static List<Item> items = new List<Item>();//指令数组
    public static void clear() {
        items.Clear();
    }
    public static bool isOverflow() {
        return items.Count > capacity;
    }
    public static void pushItem(Item item) {
        items.Add(item);
    }
    public static Item popItem() {
        if (items.Count > 0) {
            Item item = items[0];
            items.RemoveAt(0);
            return item;
        }
        return null;
    }

    public static bool contains(Item item) {
        foreach (Item i in items) {
            if (i.type == item.type && i.valueString == item.valueString) {
                return true;
            }
        }
        return false;
    }
}
