/*
 * A numeric puzzle parameter. Depending on its flags it acts as a signed number edited one digit
 * at a time, an operator code 0–3, a die, or a holder of an Item. The formatting properties render
 * num as a coefficient or a signed term.
 */
using System;
using UnityEngine;

public class Parameter
{
	public int Base = 10;
	public int num = 0;

	public Item item;

	public bool correct = false;
	public bool isDerivedMarker = false;

	public bool isDice = false;

	public bool isOperator = false;

	public bool isPositive = true;

	public Board board = new Board();

	public Parameter() { }

	/// <summary>
	/// Parses "min:max" and picks from min to max inclusive. Unity's int Random.Range excludes its
	/// upper bound, hence the +1.
	/// </summary>
	public Parameter(string str)
	{
		var strArray = str.Split(':');
		int min = Expandstring.intValue(ExpandArray.strAt(strArray, 0));
		int max = Expandstring.intValue(ExpandArray.strAt(strArray, 1));

		this.num = UnityEngine.Random.Range(min, max + 1);
	}

	public bool isSum { get { return num == 0; } }

	public bool isDiff { get { return num == 1; } }

	public bool isProd { get { return num == 2; } }

	public bool isQuot { get { return num == 3; } }

	/// <summary>
	/// num 0–3 map to +, -, × and ÷. Any other value gives an empty string.
	/// </summary>
	public string operatorSymbol {
		get {
			if (isSum) { return "+"; }
			if (isDiff) { return "-"; }
			if (isProd) { return "×"; }
			if (isQuot) { return "÷"; }
			return string.Empty;
		}
	}

	public int priority {
		get {
			if (isSum || isDiff) { return 1; }
			return 2;
		}
	}

	/// <summary>
	/// Range(0, 8) yields 0–7. Then 6 and 7 become 2 and 3, and 4 and 5 become 2 and 3. So 0 and 1
	/// each come up with chance 1/8, and 2 and 3 each with 3/8.
	/// </summary>
	public void randomizeOperator()
	{
		this.num = UnityEngine.Random.Range(0, 8);
		if (this.num > 5) { this.num -= 4; }
		if (this.num > 3) { this.num -= 2; }
	}

	/// <summary>
	/// A magnitude of 1 is omitted, so -1 gives "-", 1 gives "", 3 gives "3", and 0 gives "0".
	/// </summary>
	public string factorStr {
		get {
			var prefix = (num < 0 ? "-" : string.Empty);
			var numberStr = (Mathf.Abs(num) == 1 ? string.Empty : Mathf.Abs(num).ToString());
			return prefix + numberStr;
		}
	}

	/// <summary>
	/// Shows the negated coefficient: num 2 gives "-2", and num -1 gives "".
	/// </summary>
	public string oppositeFactorStr {
		get {
			var prefix = (num > 0 ? "-" : string.Empty);
			var numberStr = (Mathf.Abs(num) == 1 ? string.Empty : Mathf.Abs(num).ToString());
			return prefix + numberStr;
		}
	}

	public string operatorStr {
		get {
			var prefix = (num < 0 ? "-" : "+");
			return prefix + Mathf.Abs(num).ToString();
		}
	}

	public string factorOperatorStr {
		get {
			var prefix = (num < 0 ? "-" : "+");
			var numberStr = (Mathf.Abs(num) == 1 ? string.Empty : Mathf.Abs(num).ToString());
			return prefix + numberStr;
		}
	}

	/// <summary>
	/// An operator cycles 0→1→2→3→0, and a die re-rolls 1–6. Digit -1 toggles the sign: a positive
	/// num is first marked positive so the toggle makes it negative, so 5 becomes -5, while at 0
	/// only the flag flips. Otherwise the chosen base-Base digit goes up by one and wraps without
	/// carry. With 195 and digit 1, the 9 wraps to 0, giving 105, and the stored sign is then
	/// reapplied.
	/// </summary>
	public void change(int digit)
	{
		if (isOperator) {
			if (num >= 3) {
				num = 0;
			} else {
				num++;
			}
			return;
		}
		if (isDice) {
			num = UnityEngine.Random.Range(1, 7);
			return;
		}

		if (digit == -1) {
			if (num > 0) { isPositive = true; }
			isPositive = !isPositive;
			num = Mathf.Abs(num) * (isPositive ? 1 : -1);
			return;
		}

		num = Mathf.Abs(num);
		int nowDigit = digitNumberOf(digit);
		int newDigit = nowDigit + 1;
		if (newDigit > Base - 1) { newDigit = 0; }

		int digitValue = 1;
		for (var i = 0; i < digit; i++) {
			digitValue *= Base;
		}

		num -= nowDigit * digitValue;
		num += newDigit * digitValue;

		num = num * (isPositive ? 1 : -1);
	}

	/// <summary>
	/// Reads a digit of the magnitude. With num -472 and digit 1, it divides once to get 47 and
	/// returns 7.
	/// </summary>
	public int digitNumberOf(int digit)
	{
		int rest = digit;
		int target = Mathf.Abs(num);
		while (rest > 0) {
			target /= Base;
			rest--;
		}
		return target % Base;
	}
}
