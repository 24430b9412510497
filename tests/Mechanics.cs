/*
 * Plays chapters 2 to 5 through Host and checks the puzzle state, the boards, her position and her
 * size after each step. Each Stomp presses Space where she stands, which works the lever, switch,
 * slot or door placed there. Most tests begin with Host.Open, which resets the engine and walks
 * through the menus, so every test starts from the same scene. The grid test builds a GridView
 * with no scene at all.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanicsTests
{
	/// <summary>
	/// Finds the child named "Entity" plus the coordinate string, written as in "6,7", under the
	/// named area object.
	/// </summary>
	static EntityView Entity(string area, string coor) { return Host.Find(area).transform.Find("Entity" + coor).GetComponent<EntityView>(); }
	static string Board(string coor) { return Host.Find("BoardView attached " + coor).transform.Find("Label").GetComponent<TextMesh>().text; }
	static float Width { get { return Host.Goddess.GetComponent<View>().W; } }
	/// <summary>
	/// Each stomp is one Space press followed by 0.7 s, so a count of stomps is a count of
	/// operations.
	/// </summary>
	static void Stomp(int times) { for (int i = 0; i < times; i++) { Host.Do("press Space", "wait 0.7"); } }

	[Fact]
	public void J7_LeversChangeParamsBoardsShowThemDevicesOpenAndClose()
	{
		Host.Open(2);
		var sum = Puzzle.of("p2sum").function;
		// c starts at 0, so the board first reads "a + b = 0". The lock opens once c reaches
		// target.
		int target = sum.a.num + sum.b.num;
		Assert.Equal(sum.a.num + " + " + sum.b.num + " = 0", Board("5,9"));
		var lockView = Entity("Area1,0", "6,7");
		Assert.False(lockView.leftOpen);

		Host.Goto(-6.5f);
		// The lever at -6.5 steps the tens digit and the one at -5.5 steps the ones digit. For a
		// target of 26, that is 2 stomps here and 6 there.
		Stomp(target / 10);
		Assert.NotNull(lockView.transform.Find("Highlight"));
		Assert.Contains(Engine.rootObjects, o => o.GetComponent<Snapshot>() != null && o.GetComponent<Snapshot>().stickedView.name == "Entity6,8");
		Host.Goto(-5.5f);
		Stomp(target % 10);
		Assert.Equal(sum.a.num + " + " + sum.b.num + " = " + target, Board("5,9"));
		Assert.True(lockView.leftOpen);
		// Ten more ones-digit stomps, one here and nine below, bring the digit back round without
		// a carry, because 9 steps to 0 within its tens. So the lock closes and then opens again.
		Stomp(1);
		Assert.False(lockView.leftOpen);
		Stomp(9);
		Assert.True(lockView.leftOpen);

		var gate = Entity("Area1,0", "2,7");
		Assert.False(gate.leftOpen);
		Host.Goto(-0.5f);
		// Up to four stomps cycle the operator x until the gate opens. Each stomp is tried and the
		// loop stops as soon as the gate is open.
		for (int i = 0; i < 4 && !gate.leftOpen; i++) { Stomp(1); }
		Assert.True(Puzzle.of("p2expr").function.x.isOperator);
		Assert.Matches(@"^\d[÷×+-]\d = \d+$", Board("8,5"));
		Assert.True(gate.leftOpen);
		Host.Do("down D", "wait 3", "up D");
		Assert.True(Host.X > 7f);
	}

	// The devices of every puzzle on the lever go to one snapshot call.
	[Fact]
	public void J7_ALeverOnTwoPuzzlesShowsTheirDevicesOnce()
	{
		Host.Open(2);
		var lever = Entity("Area0,0", "4,9");
		// Adds a second gear info that ties this lever to p2expr's x as well, so one lever drives
		// two puzzles.
		lever.infos = lever.infos.Append(new EntityInfo { type = EntityType.gear, detail = "lever^p2expr^x^0" }).ToArray();
		var map = Host.Find("map").GetComponent<MapView>();
		var shown = new List<int>();
		var show = map.showSnapShotDelegate;
		// Wraps the delegate to record how many views each call passes, then forwards to the
		// original so the game still shows the snapshot.
		map.showSnapShotDelegate = evs => { shown.Add(evs.Length); show(evs); };
		Host.Goto(-5.5f);
		Stomp(1);
		// A single call with nine views: both puzzles' devices arrive in one snapshot.
		Assert.Equal(new[] { 9 }, shown);
	}

	[Fact]
	public void J8_GravityFlipsHerAndSizesChangeHowFarSheClimbs()
	{
		Host.Open(3);
		Assert.True(GoddessOrientation.isLeft);
		Host.Goto(-5.5f);
		Stomp(1);
		Host.Do("wait 0.5");
		Assert.Equal(1.075f, Host.Y, 0.02f);
		// A y scale of -1 means she is drawn flipped after the gravity switch.
		Assert.Equal(-1f, Host.Goddess.localScale.y);
		Host.Do("down D", "wait 2.5", "up D");
		Stomp(1);
		Host.Do("wait 0.5");
		Assert.Equal(-3.075f, Host.Y, 0.02f);
		Assert.True(Host.X > 3f);

		Host.Open(4);
		Host.Do("down D", "wait 1", "up D", "press Space", "wait 1");
		Assert.Equal(-3.075f, Host.Y, 0.02f);
		Host.Goto(-6.5f);
		Stomp(1);
		Host.Do("wait 0.5");
		// In chapter 4 each switch sets her width. The jump heights checked after each switch show
		// how far she climbs at that width.
		Assert.Equal(3.8f, Width, 0.01f);
		Host.Do("down D", "wait 1", "up D", "press Space", "wait 2.5");
		Assert.Equal(1.875f, Host.Y, 0.02f);
		Host.Do("down D", "wait 1", "up D");
		Stomp(1);
		Host.Do("wait 0.5");
		Assert.Equal(0.95f, Width, 0.01f);
		Host.Do("down D", "wait 2", "up D");
		Assert.True(Host.X > 4f);
		Host.Goto(3.5f);
		Stomp(1);
		Host.Do("wait 0.5");
		Assert.Equal(1.9f, Width, 0.01f);
		Host.Do("down D", "wait 1", "up D", "press Space", "wait 2");
		Assert.Equal(2.925f, Host.Y, 0.02f);
	}

	// A grid's label of three characters is drawn smaller; the labels after it keep their size.
	[Fact]
	public void J8_GridShrinksOnlyItsLongLabels()
	{
		var grid = new GameObject().AddComponent<GridView>();
		grid.init(new Grid(Coor.Zero(), new EntityInfo { type = EntityType.grid, detail = "-10^0" }));
		grid.ResetFrame(new Frame(0, 0, 4, 4));
		// Keeps only the children that carry a TextMesh. A 4 by 4 frame is expected to give 20
		// labels.
		var meshes = Enumerable.Range(0, grid.transform.childCount).Select(i => grid.transform.GetChild(i).GetComponent<TextMesh>()).Where(t => t != null).ToList();
		Assert.Equal(20, meshes.Count);
		int full = meshes.Max(t => t.fontSize);
		Assert.Equal(new[] { "-10" }, meshes.Where(t => t.fontSize < full).Select(t => t.text));
	}

	[Fact]
	public void J9_SlotsFillTheBagTheDoorPassesItsItemAndTeleportersMatch()
	{
		Host.Open(5);
		Host.Do("down D", "wait 2", "up D");
		Assert.InRange(Host.X, 0f, 1f);
		foreach (var x in new[] { -6.5f, -4.5f, -2.5f }) {
			Host.Goto(x);
			Stomp(1);
		}
		// The three slots fill the bag in the order they were stomped.
		Assert.Equal(new[] { "1", "2", "3" }, Bag.items.Select(i => i.valueString));
		Host.Goto(-0.5f);
		Stomp(1);
		Host.Do("wait 0.5");
		var square = Puzzle.of("p5gen").function.a.num;
		// The door takes the oldest item, "1", and the generator's item, a squared, is appended.
		// For a = 3 the bag becomes 2, 3, 9.
		Assert.Equal(new[] { "2", "3", (square * square).ToString() }, Bag.items.Select(i => i.valueString));
		Assert.Equal(3, Engine.rootObjects.Count(o => o.name == "Item View"));
		Assert.Equal("1", Entity("Area0,0", "9,9").transform.Find("Item/Label").GetComponent<TextMesh>().text);
		// The door entity now shows the item it took as a label, with its shape image hidden.
		Assert.False(Entity("Area0,0", "9,9").transform.Find("Item/Shape Image").gameObject.activeSelf);

		Host.Goto(3.5f);
		Stomp(1);
		// The teleporter takes the next oldest item, "2", which makes its V match.
		Assert.Equal(new[] { "3", (square * square).ToString() }, Bag.items.Select(i => i.valueString));
		Assert.True(Puzzle.of("p5tp").function.V.correct);
		Host.Do("down D", "wait 1", "up D", "press Space", "wait 2");
		Assert.Equal(8.5f, Host.X, 0.05f);
	}
}
