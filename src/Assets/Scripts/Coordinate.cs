/// <summary>
/// Holds static layout numbers for a grid: origin, a cell step of 10, maxima and half a mark's
/// length.
/// </summary>
public struct Coordinate {
    public static float x0 = 30;
    public static float y0 = 20;
    public static float step = 10; //一个格子为10
    public static float maxX = 90;
    public static float maxY = 80;
    public static float markSize = 2;//标记的长度的一半
}
