/*
 * Immutable grid coordinate used both as a value and as a dictionary key. Equality compares col
 * and row, and the hash is col*100000+row, so equal coordinates hash alike. Row grows downward, so
 * the up helpers subtract one from row. The helpers build 8-neighbour, 4-neighbour and 5x5 sets
 * and test adjacency and Manhattan distance.
 */
using UnityEngine;

//坐标 Coordinate，是一种不可变对象。
public struct Coor {
	public readonly int col;
	public readonly int row;
	public Coor(int c, int r) {
		col = c;
		row = r;
	}
	public static Coor Zero() {
		return new Coor(0, 0);
	}
	public string String() {
		return col.ToString()+","+row.ToString();
	}
	public static bool operator ==(Coor a1, Coor a2) {
		return a1.Equals(a2);
	}
	public static bool operator !=(Coor a1, Coor a2) {
		return !a1.Equals(a2);
	}
	public override bool Equals(object obj) {
		if (obj is Coor) {
			Coor a = (Coor)obj;
			return a.col == col && a.row == row;
		}
		// For a non-Coor argument, struct base equality returns false, so comparing with any other
		// type or with null is false.
		return base.Equals(obj);
	}
    // 定义哈希码以支持作为字典的键
    public override int GetHashCode() {
        // 使用 col*100000+row 作为当前对象的哈希码
        return col * 100000 + row;
    }
    /// <summary>
    /// Manhattan distance: from (1,1) to (4,3) it is 3+2=5.
    /// </summary>
    public int distanceTo(Coor coor) {
		return Mathf.Abs(col - coor.col) + Mathf.Abs(row - coor.row);
	}
	public Coor leftCoor() {
		return new Coor(col - 1, row);
	}
	public Coor rightCoor() {
		return new Coor(col + 1, row);
	}
	public Coor upCoor() {
		return new Coor(col, row - 1);//请注意 行数增加是向下而不是向上的。
	}
	public Coor downCoor() {
		return new Coor(col, row + 1);
	}
	public Coor leftUpCoor() {
		return new Coor(col - 1, row - 1);
	}
	public Coor leftDownCoor() {
		return new Coor(col - 1, row + 1);
	}
	public Coor rightUpCoor() {
		return new Coor(col + 1, row - 1);
	}
	public Coor rightDownCoor() {
		return new Coor(col + 1, row + 1);
	}
	/// <summary>
	/// The order is clockwise starting at upper-left, so index 0 is leftUp and index 7 is left.
	/// </summary>
	public Coor[] neighborCoors() {
		Coor[] coors = new Coor[] {
			leftUpCoor(), upCoor(), rightUpCoor(), rightCoor(), rightDownCoor(), downCoor(), leftDownCoor(), leftCoor()
		};
		return coors;
	}

    /// <summary>
    /// Gives 25 coordinates, with the column offset in the outer loop; the cell itself sits at
    /// index 12.
    /// </summary>
    public Coor[] selfAndLargerNeighborCoors() {
        System.Collections.Generic.List<Coor> coors = new System.Collections.Generic.List<Coor>();
        for (int i = -2; i <= 2; i++) {
            for (int j = -2; j <= 2; j++) {
                coors.Add(new Coor(col+i, row+j));
            }
        }
        return coors.ToArray();
    }

    /// <summary>
    /// The cell itself is appended last, at index 8, after the eight neighbours.
    /// </summary>
    public Coor[] selfAndNeighbors() {
		System.Collections.Generic.List<Coor> coors = new System.Collections.Generic.List<Coor>(neighborCoors());
		coors.Add(this);
		return coors.ToArray();
	}

    public Coor[] directNeighborCoors() {
		return new Coor[] {
			upCoor(), rightCoor(), downCoor(), leftCoor()
		};
	}
	/// <summary>
	/// Diagonals count as neighbours here; the cell itself does not.
	/// </summary>
	public bool isNeighborOf(Coor coor) {
		if (coor == this) { return false; }
		return Mathf.Abs(col - coor.col) <= 1 && Mathf.Abs(row - coor.row) <= 1;
	}
	public bool isDirectNeighborOf(Coor coor) {
		var dCol = Mathf.Abs(col - coor.col);
		var dRow = Mathf.Abs(row - coor.row);
		// Only the four orthogonal cells give 1; diagonals give 2 and the cell itself gives 0.
		return dCol + dRow == 1;
	}
	//返回按偏移量移动后的新坐标。
	public Coor changedBy(int dCol, int dRow) {
		return new Coor(col + dCol, row + dRow);
	}
}
