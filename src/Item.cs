/*
 * A collectible value whose displayed text depends on its type and on the integer fields a, b, c
 * (or S over denominatorS). valueString is the rendering, and isEqualTo compares items by that
 * rendering.
 */
using UnityEngine;

public class Item
{
	public ItemType type;

	public int a;
	public int b;
	public int c;

	public int S;
	public int denominatorS;

	public bool activated = true;

	public string valueString {
		get {
			switch (type) {
			case ItemType.constant:
				// Values of 9999 and above show as "∞".
				return a < 9999 ? a.ToString() : "∞";
			case ItemType.shapeSquare:
				return (a * a).ToString();
			case ItemType.shapeTriangle:
				return (a * b).ToString();
			case ItemType.shapeRectangle:
				return (a * b).ToString();
			case ItemType.shapeTrapezoid:
				// For example, a=2, b=3, c=4 gives "20".
				return ((a + b) * c).ToString();
			case ItemType.shapeCircle:
				// A coefficient of exactly 1 is dropped, so a=1 or a=-1 gives "π", and a=2 gives
				// "4π".
				var valueCirc1 = a * a == 1 ? string.Empty : (a * a).ToString();
				return valueCirc1 + "π";
			case ItemType.shapeEllipse:
				var valueCirc2 = a * b == 1 ? string.Empty : (a * b).ToString();
				return valueCirc2 + "π";
			case ItemType.figureCube:
				return (a * a * a).ToString();
			case ItemType.figurePyramid:
				return (a * b * c).ToString();
			case ItemType.figureCuboid:
				return (a * b * c).ToString();
			case ItemType.figureCylinder:
				return (a * a * b).ToString() + "π";
			case ItemType.figureCone:
				return (a * a * b).ToString() + "π";
			case ItemType.figureSphere:
				// a=1 gives "36π" and a=2 gives "288π".
				return (a * a * a * 9 * 4).ToString() + "π";
			case ItemType.figureSemiSphere:
				return (a * a * a * 9 * 2).ToString() + "π";
			case ItemType.integration:
				// The fraction is printed as stored and is not reduced. S=2 with denominatorS=4
				// gives "2/4".
				if (denominatorS == 0) {
					return S.ToString();
				} else if (S == 0) {
					return "0";
				} else {
					return S.ToString() + "/" + denominatorS.ToString();
				}
			default:
				return a.ToString();
			}
		}
	}

	/// <summary>
	/// Items match when they have the same type and the same text. A rectangle with a=2, b=6 equals
	/// one with a=3, b=4, because both show "12".
	/// </summary>
	public bool isEqualTo(Item item)
	{
		return
			this.type == item.type &&
			this.valueString == item.valueString;
	}
}
