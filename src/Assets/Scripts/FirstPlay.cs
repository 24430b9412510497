/*
 * loadIsDone returns false, so isDone starts false each run; done() sets it in memory only.
 */
using UnityEngine;

public class FirstPlay {
    public static bool isDone = loadIsDone();

    private static bool loadIsDone() {
        return false;
    }
    public static void done() {
        isDone = true;
    }
}
