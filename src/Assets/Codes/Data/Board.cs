/*
 * Holds the data for one board screen: covering text, labels paired with frames, image ids, point
 * paths and int-keyed offsets. Arrays start empty, not null, and width and height are static and
 * shared by every board.
 */
using UnityEngine;

public class Board {
	public static float width=200;
	public static float height=100;
	public string text=string.Empty;//遮挡界面的文本
	public Tuple<Frame,string>[] labels=new Tuple<Frame, string>[0];//标签{frame,text}
	public string[] imageIds=new string[0];				//图片对应的id
    public Vector2[][] paths=new Vector2[0][]; //路线
    public System.Collections.Generic.Dictionary<int, Vector2> offsetDict = new System.Collections.Generic.Dictionary<int, Vector2>(); //记录偏移数据
}
