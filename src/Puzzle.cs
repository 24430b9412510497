/*
 * Builds puzzles from the "puzzle" data table and caches them by Id in all. Each holds a Function
 * of parameters and a set of gears bound to those parameters. configGear wires a gear's behaviour
 * once when it is added. updatePuzzle, run for every cached puzzle by update, first refreshes the
 * function and then copies parameter state into each gear's image, lock, value, board and item.
 * Parameter strings can draw values from another puzzle's parameters through of, so building one
 * puzzle may build and cache others.
 */
using System.Collections.Generic;
using UnityEngine;

public class Puzzle
{
	public static Dictionary<string, Puzzle> all = new Dictionary<string, Puzzle>();

	public string Id = string.Empty;
	public Function function = new Function();
	public Dictionary<string, Gear> gearDict = new Dictionary<string, Gear>();
	public bool updatedAtLeastOnce = false;

	/// <summary>
	/// A cached puzzle is returned as is. An Id missing from the data yields a fresh empty Puzzle
	/// that is not cached, so each call returns a new one.
	/// </summary>
	public static Puzzle of(string Id)
	{
		if (all.ContainsKey(Id)) { return all[Id]; }

		if (Data.all.ContainsKey("puzzle")) {
			var lineDict = Data.all["puzzle"].lineDict;
			if (lineDict.ContainsKey(Id)) {
				var dict = lineDict[Id];
				var puzzle = new Puzzle();

				if (dict.ContainsKey("Id")) { puzzle.Id = dict["Id"]; }

				string functionStr = string.Empty;
				if (dict.ContainsKey("function")) { functionStr = dict["function"]; }

				string paramStr = string.Empty;
				if (dict.ContainsKey("params")) { paramStr = dict["params"]; }

				puzzle.function = new Function(functionStr, resolveParamsStr(paramStr));

				all[Id] = puzzle;

				return puzzle;
			}
		}
		return new Puzzle();
	}

	/// <summary>
	/// Merges the "/"-separated chunks in order, and a later chunk overwrites a key repeated from
	/// an earlier one.
	/// </summary>
	private static Dictionary<string, int> resolveParamsStr(string paramsStr)
	{
		var dict = new Dictionary<string, int>();

		var strArray = paramsStr.Split('/');
		foreach (var str in strArray) {
			var dict2 = resolveParamsSubStr(str);
			foreach (var key in dict2.Keys) {
				dict[key] = dict2[key];
			}
		}
		return dict;
	}

	/// <summary>
	/// A chunk is either "id:min:max", which gives a random value in the inclusive range, or
	/// "ids:puzzleId:aimIds" with ^-lists, which copies parameter values from the referenced
	/// puzzle. Lists with any length ratio other than 1:1 or 2:1 produce no entries.
	/// </summary>
	private static Dictionary<string, int> resolveParamsSubStr(string paramsSubStr)
	{
		var dict = new Dictionary<string, int>();

		var strArray = paramsSubStr.Split(':');
		if (Expandstring.isInt(ExpandArray.strAt(strArray, 1))) {
			var paramId = strArray[0];
			int min = Expandstring.intValue(ExpandArray.strAt(strArray, 1));
			int max = Expandstring.intValue(ExpandArray.strAt(strArray, 2));
			dict[paramId] = UnityEngine.Random.Range(min, max + 1);
		} else {
			var paramIds = strArray[0].Split('^');
			var aimPuzzle = of(ExpandArray.strAt(strArray, 1));
			var aimParamIds = ExpandArray.strAt(strArray, 2).Split('^');

			// With equal lengths, both lists shrink by one random pick each round, so every own id
			// gets a different aim parameter's value in a random pairing.
			if (paramIds.Length == aimParamIds.Length) {
				var left = paramIds.Length;
				while (left > 0) {
					var randomIdxA = UnityEngine.Random.Range(0, left);
					var randomIdxB = UnityEngine.Random.Range(0, left);
					var paramId = paramIds[randomIdxA];
					var aimParamId = aimParamIds[randomIdxB];
					dict[paramId] = aimPuzzle.function.param(aimParamId).num;
					paramIds = ExpandArray.removeAt(paramIds, randomIdxA);
					aimParamIds = ExpandArray.removeAt(aimParamIds, randomIdxB);
					left = paramIds.Length;
				}
			} else if (paramIds.Length == aimParamIds.Length * 2) {
				var front = new List<string>();
				var back = new List<string>();
				for (var i = 0; i <= aimParamIds.Length - 1; i++) {
					front.Add(paramIds[i]);
					back.Add(paramIds[i + aimParamIds.Length]);
				}

				var randomIdxB = UnityEngine.Random.Range(0, aimParamIds.Length);
				var aimParamId = aimParamIds[randomIdxB];
				aimParamIds = ExpandArray.removeAt(aimParamIds, randomIdxB);

				var toRemove = aimParamId;

				var left = aimParamIds.Length;
				while (left > 0) {
					var randomIdxF = UnityEngine.Random.Range(0, front.Count);
					dict[front[randomIdxF]] = aimPuzzle.function.param(aimParamId).num;
					randomIdxB = UnityEngine.Random.Range(0, aimParamIds.Length);
					aimParamId = aimParamIds[randomIdxB];
					aimParamIds = ExpandArray.removeAt(aimParamIds, randomIdxB);
					dict[back[randomIdxF]] = aimPuzzle.function.param(aimParamId).num;

					front.RemoveAt(randomIdxF);
					back.RemoveAt(randomIdxF);

					left = aimParamIds.Length;
				}

				dict[front[0]] = aimPuzzle.function.param(aimParamId).num;
				// toRemove is the first aim drawn, and it closes the cycle. With a single aim,
				// both ids get its value.
				dict[back[0]] = aimPuzzle.function.param(toRemove).num;
			}
		}
		return dict;
	}

	public static void clear() { all.Clear(); }

	public static void update()
	{
		foreach (var puzzle in all.Values) {
			puzzle.updatePuzzle();
		}
	}

	/// <summary>
	/// A duplicate gearId is ignored, so a gear is configured only once.
	/// </summary>
	public void addGear(string gearId, string type, string paramId, int digitIdx)
	{
		if (!gearDict.ContainsKey(gearId)) {
			var gear = new Gear();
			gear.Id = gearId;
			gear.type = type;
			gear.paramId = paramId;
			gear.digitIdx = digitIdx;
			gearDict[gearId] = gear;
			configGear(gear);
		}
	}

	/// <summary>
	/// The closures capture this puzzle's Parameter object, so later operate calls act on the
	/// current state of that parameter.
	/// </summary>
	public void configGear(Gear gear)
	{
		var param = function.param(gear.paramId);

		if (gear.type == GearType.lever) {
			gear.setBlock(() => {
				param.change(gear.digitIdx);
			});

		} else if (gear.type == GearType.Lock) {
			gear.imageId = "lock";

		} else if (gear.type == GearType.slot || gear.type == GearType.emptySlot) {
			// Each use swaps one way. If the parameter holds an item, the item goes back to the
			// Bag. Otherwise the parameter takes an item from the Bag. A constant item also drives
			// num, with its sign taken from isPositive, and removing it resets num to 0.
			gear.setBlock(() => {
				var paramItem = param.item;
				if (paramItem != null) {
					Bag.pushItem(paramItem);
					param.item = null;
					if (paramItem.type == ItemType.constant) {
						param.num = 0;
					}
				} else {
					var bagItem = Bag.popItem();
					if (bagItem != null) {
						param.item = bagItem;
						if (bagItem.type == ItemType.constant) {
							param.num = bagItem.a * (param.isPositive ? 1 : -1);
						}
					}
				}
			});
			// A slot with no item gets an item wrapping the current num. An emptySlot becomes a
			// plain slot with the item and num cleared.
			if (gear.type == GearType.slot) {
				if (param.item == null) {
					var item = new Item();
					item.a = param.num;
					param.item = item;
				}
			} else {
				gear.type = GearType.slot;
				param.item = null;
				param.num = 0;
			}

		} else if (gear.type == GearType.fixedSlot) {
			var item = new Item();
			item.a = param.num;
			param.item = item;

		} else if (gear.type == GearType.door) {
		}

		// Mirrors the parameter's item so the gear starts in sync. updatePuzzle repeats this on
		// every update.
		gear.item = param.item;
	}

	public void updatePuzzle()
	{
		// Runs first so that correct, num and board are current before the gears read them.
		function.update();

		foreach (var gear in gearDict.Values) {
			var param = function.param(gear.paramId);

			if (gear.type == GearType.lever) {
				// num 0, 1 and 2 have their own images, and any other value, including a negative
				// one, shows gearYPrime3.
				if (param.isDerivedMarker) {
					if (param.num == 0) {
						gear.imageId = "gearY";
					} else if (param.num == 1) {
						gear.imageId = "gearYPrime";
					} else if (param.num == 2) {
						gear.imageId = "gearYPrime2";
					} else {
						gear.imageId = "gearYPrime3";
					}
				} else if (param.isDice) {
					gear.imageId = "gearDice" + param.num.ToString();
				} else if (param.isOperator) {
					if (param.isSum) { gear.imageId = "gear+"; }
					if (param.isDiff) { gear.imageId = "gear-"; }
					if (param.isProd) { gear.imageId = "gearProd"; }
					if (param.isQuot) { gear.imageId = "gearQuot"; }
				} else {
					if (gear.digitIdx == -1) {
						gear.imageId = "gear" + (param.isPositive ? "+" : "-");
					} else {
						// The image names the digit, so digit 0 of 47 gives "gear7".
						gear.imageId = "gear" + param.digitNumberOf(gear.digitIdx);
					}
				}
			} else if (gear.type == GearType.Lock) {
				gear.locked = !param.correct;
			} else if (gear.type == GearType.diodeLeft) {
				gear.locked = !param.correct;
				gear.imageId = gear.locked ? "diodeLeft" : "diodeRight";
			} else if (gear.type == GearType.diodeRight) {
				gear.locked = !param.correct;
				gear.imageId = gear.locked ? "diodeRight" : "diodeLeft";
			} else if (gear.type == GearType.diodeUp) {
				gear.locked = !param.correct;
				gear.imageId = gear.locked ? "diodeUp" : "diodeDown";
			} else if (gear.type == GearType.diodeDown) {
				gear.locked = !param.correct;
				gear.imageId = gear.locked ? "diodeDown" : "diodeUp";
			} else if (gear.type == GearType.board || gear.type == GearType.noneBlockBoard) {
				gear.board = param.board;
			} else if (gear.type == GearType.dx) {
				// digitIdx serves as an offset here: num 3 with digitIdx 2 gives a value of 5.
				gear.value = param.num + gear.digitIdx;
			} else if (gear.type == GearType.dy) {
				gear.value = param.num + gear.digitIdx;
			} else if (gear.type == GearType.slot || gear.type == GearType.fixedSlot) {
			} else if (gear.type == GearType.teleporter) {
				gear.locked = !param.correct;
			}

			gear.item = param.item;
		}
	}
}
