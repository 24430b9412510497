/*
 * Checks the puzzle model with no scene. Function types turn named parameters into locks, boards
 * and items; parameters step digit by digit; items compute their values; and the bag, puzzle
 * cache, data files, areas, chapters, coordinates and frames follow their rules. Bag, Puzzle,
 * Chapter and World hold static state, so the tests that use them clear it first and, where
 * needed, again afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FunctionTests
{
	/// <summary>
	/// Builds a Function from its type id and name–value pairs, where a later pair overwrites an
	/// earlier one with the same name. It then runs update once so the lock and board reflect the
	/// values.
	/// </summary>
	static Function Make(string id, params (string, int)[] values)
	{
		var dict = new Dictionary<string, int>();
		foreach (var (k, v) in values) { dict[k] = v; }
		var f = new Function(id, dict);
		f.update();
		return f;
	}

	/// <summary>
	/// Joins the second element of every board label with "|".
	/// </summary>
	static string Labels(Function f) { return string.Join("|", f.board.board.labels.Select(t => t.Second)); }

	[Fact]
	public void ArithmeticLockAndBoardFollowTheParams()
	{
		var f = Make(FunctionType.sum, ("a", 2), ("b", 3), ("c", 5));
		Assert.True(f.Lock.correct);
		Assert.Equal("2 + 3 = 5", f.board.board.text);
		// change(0) steps c's ones digit from 5 to 6, which breaks the lock while the board shows
		// the new value.
		f.c.change(0);
		f.update();
		Assert.False(f.Lock.correct);
		Assert.Equal("2 + 3 = 6", f.board.board.text);
		Assert.True(Make(FunctionType.quotint, ("a", 4), ("b", 3), ("c", 4)).Lock.correct);
		// With a = 4 and b = 3, the board shows the dividend 12 = 4 × 3.
		Assert.Equal("12 ÷ 3 = 4", Make(FunctionType.quotint, ("a", 4), ("b", 3), ("c", 4)).board.board.text);
	}

	[Fact]
	public void FractionSumNeedsEqualValueAndANonZeroNumerator()
	{
		var f = Make(FunctionType.fractionSum, ("x", 1));
		// Sets e/f to a/b + c/d as (ad + bc)/bd. Doubling both keeps the value and the lock, while
		// 0/0 fails it.
		f.e.num = f.a.num * f.d.num + f.b.num * f.c.num;
		f.f.num = f.b.num * f.d.num;
		f.update();
		Assert.True(f.Lock.correct);
		f.e.num *= 2;
		f.f.num *= 2;
		f.update();
		Assert.True(f.Lock.correct);
		f.e.num = 0;
		f.f.num = 0;
		f.update();
		Assert.False(f.Lock.correct);
	}

	[Fact]
	public void MagicSquareIsConfiguredSolvedAndLocksWhenARowBreaks()
	{
		// With no values given, the magic square sets itself up solved, with 5 in the centre.
		var f = Make(FunctionType.magicSquare);
		Assert.True(f.Lock.correct);
		Assert.Equal(5, f.e.num);
		Assert.Equal(new[] { f.a.num, f.b.num, f.c.num }.OrderBy(v => v), new[] { f.x.num, f.y.num, f.z.num }.OrderBy(v => v));
		f.a.num++;
		f.update();
		Assert.False(f.Lock.correct);
	}

	[Fact]
	public void ExpressionsComputeWithOperatorPriority()
	{
		var f = Make(FunctionType.expression, ("a", 3), ("b", 4));
		// x = 0 picks + and y = 2 picks ×. The board gives 4+4×4 = 20 with × done first, where
		// left to right would give 32. y = 3 picks ÷, and 4+4÷4 = 5 fails the lock.
		f.x.num = 0;
		f.y.num = 2;
		f.c.num = 20;
		f.update();
		Assert.True(f.Lock.correct);
		Assert.Equal("4+4×4 = 20", f.board.board.text);
		f.y.num = 3;
		f.update();
		Assert.False(f.Lock.correct);
		Assert.Equal("4+4÷4 = 20", f.board.board.text);
	}

	[Fact]
	public void ShapesCompareTheAreaWithS()
	{
		var f = Make(FunctionType.square, ("a", 3), ("S", 9));
		Assert.True(f.Lock.correct);
		// A square of side 3 has area 9 = S. A circle of radius 3 has area 9π, which is not 6.
		Assert.Equal("S = 3²| = 9|S|3|3", Labels(f));
		Assert.Equal(new[] { "puzzleSquare" }, f.board.board.imageIds);
		Assert.False(Make(FunctionType.circle, ("a", 3), ("S", 6)).Lock.correct);
	}

	[Fact]
	public void ArithmeticProgressionIsFilledFromItsFirstTwoTermsAndSummed()
	{
		var f = Make(FunctionType.arithmeticProgression, ("a", 2), ("b", 5), ("S", 77));
		// From 2 and 5 the step is 3, so the terms are 8, 11, 14, 17 and 20. The sum
		// 2+5+8+11+14+17+20 = 77 matches S, so both locks are correct.
		Assert.Equal(new[] { 8, 11, 14, 17, 20 }, new[] { f.c.num, f.d.num, f.e.num, f.f.num, f.g.num });
		Assert.True(f.Lock.correct);
		Assert.True(f.Lock2.correct);
		f.e.num = 0;
		f.update();
		Assert.False(f.Lock.correct);
	}

	[Fact]
	public void GeneratorsKeepTheirItemSizedByTheParam()
	{
		var f = Make(FunctionType.squareGenerator, ("a", 3));
		Assert.Equal(ItemType.shapeSquare, f.S.item.type);
		f.a.num = 4;
		f.update();
		// Changing a and updating resizes the generator's item: 4² = 16. The circle door with a =
		// 2 gives 4π.
		Assert.Equal("16", f.S.item.valueString);
		Assert.Equal("16", Labels(f).Split('|')[0]);
		var door = Make(FunctionType.circleDoor, ("a", 2));
		Assert.Equal("4π", door.S.item.valueString);
	}

	[Fact]
	public void CubeTeleporterOpensWhenEveryFaceMatchesTheVolume()
	{
		// f = -1 leaves face f with no item, so V stays locked. Placing a square of side 2 there
		// completes the cube, and V's item then reads 2³ = 8.
		var f = Make(FunctionType.cubeTeleporter, ("V", 2), ("a", 2), ("b", 0), ("c", 2), ("d", 2), ("e", 2), ("f", -1));
		Assert.Null(f.f.item);
		Assert.False(f.V.correct);
		Assert.False(f.V.item.activated);
		f.f.item = new Item { type = ItemType.shapeSquare, a = 2 };
		f.update();
		Assert.True(f.V.correct);
		Assert.True(f.V.item.activated);
		Assert.Equal("8", f.V.item.valueString);
		Assert.Equal("2", f.b.item.a.ToString());
	}

	public static IEnumerable<object[]> AllTypes()
	{
		// Each public field of FunctionType is read as a static string id, which gives one theory
		// case per type.
		return typeof(FunctionType).GetFields().Select(field => new object[] { (string)field.GetValue(null) });
	}

	// Puzzles update after every lever, so an update must give the same lock and board again.
	[Theory]
	[MemberData(nameof(AllTypes))]
	public void EveryTypeUpdatesTheSameWayTwice(string id)
	{
		var values = new List<(string, int)>();
		// Each parameter gets count % 5 + 1, so a..e get 1..5, f gets 1 and V, the fourteenth,
		// gets 4.
		foreach (var p in new[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "x", "y", "z", "S", "V" }) { values.Add((p, values.Count % 5 + 1)); }
		var f = Make(id, values.ToArray());
		string first = f.Lock.correct + f.board.board.text + Labels(f) + string.Join(",", f.board.board.imageIds) + f.board.board.paths.Length;
		f.update();
		Assert.Equal(first, f.Lock.correct + f.board.board.text + Labels(f) + string.Join(",", f.board.board.imageIds) + f.board.board.paths.Length);
	}
}

public class ParameterAndItemTests
{
	[Fact]
	public void ChangeStepsDigitsSignAndOperator()
	{
		var p = new Parameter { num = 19 };
		// On 19, change(0) wraps the ones digit to 0 without carry, giving 10. change(1) steps the
		// tens digit to 20. change(-1) flips the sign. On -20, change(0) gives -21, and a second
		// flip gives 21.
		p.change(0);
		Assert.Equal(10, p.num);
		p.change(1);
		Assert.Equal(20, p.num);
		p.change(-1);
		Assert.Equal(-20, p.num);
		p.change(0);
		Assert.Equal(-21, p.num);
		p.change(-1);
		Assert.Equal(21, p.num);

		var binary = new Parameter { num = 1, Base = 2 };
		// In base 2, digit 0 of 1 wraps to 0. change(1) then sets the second binary digit, giving
		// 2.
		binary.change(0);
		Assert.Equal(0, binary.num);
		binary.change(1);
		Assert.Equal(2, binary.num);

		var op = new Parameter { isOperator = true, num = 2 };
		op.change(0);
		Assert.Equal("÷", op.operatorSymbol);
		op.change(0);
		Assert.Equal("+", op.operatorSymbol);
		Assert.Equal(1, op.priority);
	}

	[Fact]
	public void ParamStringIsARangeAndFactorsDropTheOne()
	{
		// A fixed seed makes the draws repeatable. "2:4" draws within 2 to 4 inclusive.
		Random.InitState(3);
		for (int i = 0; i < 20; i++) { Assert.InRange(new Parameter("2:4").num, 2, 4); }
		Assert.Equal("-", new Parameter { num = -1 }.factorStr);
		Assert.Equal("-3", new Parameter { num = 3 }.oppositeFactorStr);
		Assert.Equal("+5", new Parameter { num = 5 }.operatorStr);
	}

	[Fact]
	public void ItemValuesFollowTheirType()
	{
		Assert.Equal("7", new Item { a = 7 }.valueString);
		// A value of 10000 is shown as ∞. An integration value with numerator 0 shows just "0".
		Assert.Equal("∞", new Item { a = 10000 }.valueString);
		Assert.Equal("π", new Item { type = ItemType.shapeCircle, a = 1 }.valueString);
		Assert.Equal("6π", new Item { type = ItemType.shapeEllipse, a = 2, b = 3 }.valueString);
		Assert.Equal("15", new Item { type = ItemType.shapeTrapezoid, a = 2, b = 3, c = 3 }.valueString);
		Assert.Equal("24", new Item { type = ItemType.figureCuboid, a = 2, b = 3, c = 4 }.valueString);
		Assert.Equal("3/4", new Item { type = ItemType.integration, S = 3, denominatorS = 4 }.valueString);
		Assert.Equal("0", new Item { type = ItemType.integration, S = 0, denominatorS = 4 }.valueString);
		Assert.True(new Item { a = 2 }.isEqualTo(new Item { a = 2 }));
		// A plain 4 does not equal a square of side 2: the item type counts as well as the number.
		Assert.False(new Item { a = 4 }.isEqualTo(new Item { type = ItemType.shapeSquare, a = 2 }));
	}

	[Fact]
	public void BagIsFirstInFirstOutOverflowsPastThreeAndMatchesByTypeAndValue()
	{
		Bag.clear();
		// Popping an empty bag gives null.
		Assert.Null(Bag.popItem());
		for (int i = 1; i <= 3; i++) { Bag.pushItem(new Item { a = i }); }
		Assert.False(Bag.isOverflow());
		Bag.pushItem(new Item { type = ItemType.shapeSquare, a = 2 });
		Assert.True(Bag.isOverflow());
		// Pop returns the oldest item first. A square of side -2 is still found among the held
		// items, while a plain 4 is not.
		Assert.Equal(1, Bag.popItem().a);
		Assert.True(Bag.contains(new Item { type = ItemType.shapeSquare, a = -2 }));
		Assert.False(Bag.contains(new Item { a = 4 }));
		Bag.clear();
	}
}

public class PuzzleAndDataTests
{
	[Fact]
	public void DataListsTheFilesAndWorldsReadThem()
	{
		Assert.Equal(new[] { "card", "puzzle", "world" }, Data.all.Keys.OrderBy(k => k));
		var world = World.all.Single();
		Assert.Equal(("1", "block", "Grass", "Grass"), (world.Id, world.blockPrefix, world.musicId, world.chapterPrefix));
		var card = new Card();
		card.init("Grass1", true, "1-1");
		Assert.Equal(Language.CardStart, card.text);
		Assert.Null(card.picId);
		card.init("Grass2", false, "1-2");
		Assert.Equal("Card locked.", card.text);
	}

	[Fact]
	public void PuzzlesReadRangesAndReferencesToOtherPuzzles()
	{
		// The puzzle cache is cleared before and after, so ranges are drawn afresh and no puzzle
		// reaches other tests. Asking for the same id twice returns the same instance, and an
		// unknown id gives an empty Id.
		Puzzle.clear();
		var sum = Puzzle.of("p2sum");
		Assert.Equal(FunctionType.sum, sum.function.Id);
		Assert.InRange(sum.function.a.num, 12, 15);
		Assert.Equal(0, sum.function.c.num);
		// p5door's a refers to p5gen's a, so both hold the same drawn number.
		Assert.Equal(Puzzle.of("p5gen").function.a.num, Puzzle.of("p5door").function.a.num);
		Assert.Same(sum, Puzzle.of("p2sum"));
		Assert.Equal(string.Empty, Puzzle.of("missing").Id);
		Puzzle.clear();
	}

	[Fact]
	public void GearsConfigureSlotsDoorsTeleportersDevicesAndMovingTiles()
	{
		Puzzle.clear();
		var items = Puzzle.of("p5items");
		items.addGear("s", GearType.slot, "a", 0);
		items.addGear("f", GearType.fixedSlot, "b", 0);
		items.addGear("e", GearType.emptySlot, "c", 0);
		Assert.Equal("1", items.gearDict["s"].item.valueString);
		Assert.Equal("2", items.gearDict["f"].item.valueString);
		Assert.Equal(GearType.slot, items.gearDict["e"].type);
		Assert.Null(items.gearDict["e"].item);
		Bag.clear();
		// Operating the full slot moves its item into the bag, and operating the empty slot takes
		// it back out.
		items.gearDict["s"].operate();
		items.gearDict["e"].operate();
		items.updatePuzzle();
		Assert.Null(items.gearDict["s"].item);
		Assert.Equal("1", items.gearDict["e"].item.valueString);

		var door = Puzzle.of("p5door");
		door.addGear("d", GearType.door, "S", 0);
		Assert.Equal(ItemType.shapeSquare, door.gearDict["d"].item.type);

		var tp = Puzzle.of("p5tp");
		tp.addGear("t", GearType.teleporter, "V", 0);
		tp.updatePuzzle();
		Assert.True(tp.gearDict["t"].locked);

		var sum = Puzzle.of("p2sum");
		sum.addGear("l", GearType.Lock, "lock", 0);
		sum.addGear("u", GearType.diodeUp, "lock", 0);
		sum.addGear("x", GearType.dx, "c", 2);
		sum.addGear("lever", GearType.lever, "c", 1);
		// c = a + b - 10 is ten short. One operation of the lever on digit 1 adds 10, which opens
		// the lock; the diode image and the dx value, c + 2, follow.
		sum.function.c.num = sum.function.a.num + sum.function.b.num - 10;
		sum.updatePuzzle();
		Assert.True(sum.gearDict["l"].locked);
		Assert.Equal("gear" + sum.function.c.digitNumberOf(1), sum.gearDict["lever"].imageId);
		sum.gearDict["lever"].operate();
		sum.updatePuzzle();
		Assert.False(sum.gearDict["l"].locked);
		Assert.Equal(("diodeDown", sum.function.c.num + 2), (sum.gearDict["u"].imageId, sum.gearDict["x"].value));
		Puzzle.clear();
		Bag.clear();
	}
}

public class MapDataTests
{
	[Fact]
	public void AreaReadsCoordinatesInfosRoundsStartAndCoins()
	{
		// Entries are separated by "/". Two digits give column then row, and ":"-separated infos
		// follow. "18:start|left" sets the start to (1,8). "45:round|2^3" limits that entity to
		// rounds 2 and 3. "09", which has no infos, gets rounds 1 to 3.
		var area = new Area(new Coor(1, 2), "09/18:start|left/37:coin/45:round|2^3:gear|lever^p^a^1/");
		Assert.Equal(4, area.entityDict.Count);
		Assert.True(area.isStartArea);
		Assert.Equal(new Coor(1, 8), area.startCoor);
		Assert.Empty(area.entityDict[new Coor(0, 9)].infos);
		Assert.Equal(new[] { 1, 2, 3 }, area.entityDict[new Coor(0, 9)].rounds.OrderBy(r => r));
		Assert.True(area.entityDict[new Coor(3, 7)].isCoin);
		var e = area.entityDict[new Coor(4, 5)];
		Assert.Equal(new[] { 2, 3 }, e.rounds.OrderBy(r => r));
		Assert.Equal("lever^p^a^1", e.infos[1].detail);
		// "lever^p^a^1" splits into the gear id "lever.a.1" and the puzzle id "p".
		Assert.Equal(("lever.a.1", "p"), (e.infos[1].gearIdAndPuzzleId().a, e.infos[1].gearIdAndPuzzleId().b));
	}

	[Fact]
	public void ChapterLoadsItsAreasAndAddsTheCoinFile()
	{
		World.changeTo(0);
		Chapter.changeTo(1);
		Chapter.loadChapter();
		Assert.Equal("Grass1", Chapter.Id);
		Assert.Equal((2, 1), (Chapter.nAreaCol, Chapter.nAreaRow));
		var area = Chapter.areaDict[new Coor(1, 0)];
		Assert.True(area.entityDict[new Coor(3, 7)].isCoin);
		Assert.Equal(EntityType.end, area.entityDict[new Coor(8, 6)].infos[0].type);
		// Chapter 1 has 20 coins across its 2 × 1 areas, including those added from the coin file.
		Assert.Equal(20, Chapter.areaDict.Values.Sum(a => a.entityDict.Values.Count(en => en.isCoin)));
		// Indices above 9 are held at 9, which is the final level.
		Chapter.changeTo(12);
		Assert.Equal(9, Chapter.idx);
		Assert.True(Level.isFinalLevel());
		Chapter.changeTo(1);
		Assert.False(Level.isFinalLevel());
	}

	[Fact]
	public void CoorNeighboursLookUpByRowsAndCompareByValue()
	{
		var c = new Coor(3, 3);
		// Up decreases y. The 8 neighbours form the ring around the coordinate, and 25 coordinates
		// make up the 5 × 5 block centred on it.
		Assert.Equal(new Coor(3, 2), c.upCoor());
		Assert.Equal(8, c.neighborCoors().Length);
		Assert.Equal(25, c.selfAndLargerNeighborCoors().Length);
		Assert.True(c.isNeighborOf(new Coor(4, 4)));
		Assert.False(c.isNeighborOf(c));
		Assert.False(c.isDirectNeighborOf(new Coor(4, 4)));
		// Distance adds the axis gaps: |3-1| + |3-0| = 5.
		Assert.Equal(5, c.distanceTo(new Coor(1, 0)));
		Assert.Equal(c.GetHashCode(), new Coor(3, 3).GetHashCode());
		Assert.True(c == new Coor(3, 3));
	}

	[Fact]
	public void FrameTouchTellsWhichSideOfTheRectItMeets()
	{
		var block = new Frame(0, 0, 1, 1);
		// Frames are centred, with half-extents. A frame at y 1.5 with height 2 has its bottom at
		// 0.5, which is the block's top, so it touches the top. At y 1.7 the bottom is 0.7,
		// leaving a gap, so the result is none.
		Assert.Equal(TouchType.top, new Frame(0, 1.5f, 0.8f, 2).touch(block));
		Assert.Equal(TouchType.bottom, new Frame(0, -1.5f, 0.8f, 2).touch(block));
		Assert.Equal(TouchType.left, new Frame(-0.9f, 0, 0.8f, 2).touch(block));
		Assert.Equal(TouchType.right, new Frame(0.9f, 0, 0.8f, 2).touch(block));
		Assert.Equal(TouchType.none, new Frame(0, 1.7f, 0.8f, 2).touch(block));
		// A width-1 frame at x 0.9 has its left edge at 0.4, inside the block's 0.5. At x 1.1 its
		// left edge is 0.6, so the two do not intersect.
		Assert.True(block.intersects(new Frame(0.9f, 0, 1, 1)));
		Assert.False(block.intersects(new Frame(1.1f, 0, 1, 1)));
		// contains includes the edge at 0.5 and excludes 0.6.
		Assert.True(block.contains(0.5f, -0.5f));
		Assert.False(block.contains(0.6f, 0));
	}
}
