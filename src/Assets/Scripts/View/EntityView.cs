/*
 * Displays one puzzle cell and binds it to the gear state it represents. init loads a white
 * background and the entity's infos, then initWithInfos picks the sprite and any child views.
 * Start, end, coin and grid-only cells are handled from their infos; other cells register their
 * gears with Puzzle and add a board, dot or item view by gear type. update reads current gear
 * state to set the sprite, the open sides, alpha, offsets and child content, and ResetChildren
 * calls it after each layout. The queries rebuild puzzle/gear pairs through puzzleAndGears on
 * every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EntityView : View {

	public EntityInfo[] infos;
	public Coor coor = Coor.Zero();
	public Coor areaCoor = Coor.Zero();
	/// <summary>
	/// Set for end cells and for gravity, expander, shrinker, normalizer, lever, slot and
	/// teleporter cells. operate does nothing while it is false.
	/// </summary>
	public bool isOperable = false;
	public bool notClearable = false;
	public bool isEmpty = false;
	/// <summary>
	/// Flags for which sides of the cell are open. setToEmpty opens all four, and update changes
	/// them for lock and diode gears.
	/// </summary>
	public bool leftOpen = false;
	public bool rightOpen = false;
	public bool topOpen = false;
	public bool bottomOpen = false;
	private BoardView boardView;
	private ItemView itemView;
	/// <summary>
	/// Fraction of the cell that the item view fills in ResetChildren.
	/// </summary>
	public float itemScale = 0.7f;
	private View dotView;
	private View highlightView;
	/// <summary>
	/// Frame centre before any dx/dy gear offset. ResetEntityFrame records it so update can reapply
	/// the offset.
	/// </summary>
	private float originalX;
	private float originalY;
	/// <summary>
	/// Offsets in local units taken from dx and dy gears and added to the original centre.
	/// </summary>
	public float dx = 0f;
	public float dy = 0f;
	/// <summary>
	/// Number of highlights still in effect. Each temporary highlight takes one off a second later,
	/// and the overlay hides at zero.
	/// </summary>
	public int highlightedCount = 0;

	public override void Awake() {
		base.Awake();
	}

	public void init(Entity entity, Coor areaCoor) {
		AddSpriteObject(Resources.Load<Sprite> ("Sprites/Bg/whiteBg"));
		coor = entity.coor;
		infos = entity.infos;
		this.areaCoor = areaCoor;
		initWithInfos();
	}

	/// <summary>
	/// Start, end and coin are decided by infos[0] alone. The last branch applies every info in
	/// order, so a later info that sets a sprite overrides an earlier one.
	/// </summary>
	private void initWithInfos() {
		if (isStart()) {
			setToEmpty();
		} else if (isEnd()) {
			initEnd();
		} else if (isCoin()) {
			initCoin();
		} else if (isOnlyGrid()) {
			setToEmpty();
		} else {
			// A random image is the default until an info sets its own sprite.
			SetSprite(World.RandomImage());
			foreach (var info in infos) {
				if (info.type == EntityType.guide) {
					initBoardView(info.detail);
				} else if (info.type == EntityType.notClearable) {
					notClearable = true;
				} else if (info.type == EntityType.gravity) {
					SetSprite(Resources.Load<Sprite> ("Sprites/Other/gravity"));
					isOperable = true;
				} else if (info.type == EntityType.expander) {
					SetSprite(Resources.Load<Sprite> ("Sprites/Other/expander"));
					isOperable = true;
				} else if (info.type == EntityType.shrinker) {
					SetSprite(Resources.Load<Sprite> ("Sprites/Other/shrinker"));
					isOperable = true;
				} else if (info.type == EntityType.normalizer) {
					SetSprite(Resources.Load<Sprite> ("Sprites/Other/normalizer"));
					isOperable = true;
				} else if (info.type == EntityType.gear) {
					var pair = info.gearIdAndPuzzleId();
					string gearId = pair.a;
					string puzzleId = pair.b;
					// detail is split on '^'. Field 0 is the gear type, field 2 (if present) a
					// param id, and field 3 (if present) a digit index. int.Parse throws if field
					// 3 is not an integer.
					string gearType = info.detail.Split('^')[0];
					string paramId = string.Empty;
					string[] splits = info.detail.Split('^');
					if (splits.Length >= 3) {
						paramId = splits[2];
					}
					int digitIdx = 0;
					if (splits.Length >= 4) {
						digitIdx = int.Parse(splits[3]);
					}
					// The gear is added first and then looked up. If it is not found under gearId
					// afterwards, no child view is made for it.
					Puzzle.of(puzzleId).addGear(gearId, gearType, paramId, digitIdx);
					if (Puzzle.of(puzzleId).gearDict.ContainsKey(gearId)) {
						Gear gear = Puzzle.of(puzzleId).gearDict[gearId];
						if (gear.type == GearType.lever) {
							isOperable = true;
						} else if (gear.type == GearType.board) {
							initBoardView("board");
						} else if (gear.type == GearType.noneBlockBoard) {
							// Unlike a plain board, this leaves the cell empty and open on all
							// sides while still showing the board.
							setToEmpty();
							initBoardView("board");
						} else if (gear.type == GearType.dx || gear.type == GearType.dy) {
							initDotView();
						} else if (gear.type == GearType.slot) {
							SetSprite(Resources.Load<Sprite> ("Sprites/Other/slot"));
							initItemView(gear.item, false);
							isOperable = true;
						} else if (gear.type == GearType.fixedSlot) {
							SetSprite(Resources.Load<Sprite> ("Sprites/Other/fixedSlot"));
							initItemView(gear.item, true);
						} else if (gear.type == GearType.door) {
							SetSprite(Resources.Load<Sprite> ("Sprites/Other/door"));
							initItemView(gear.item, false);
						} else if (gear.type == GearType.teleporter) {
							SetSprite(Resources.Load<Sprite> ("Sprites/Other/fixedSlot"));
							initItemView(gear.item, false);
							isOperable = true;
						}
					}
				}
			}
		}
	}

	public bool isStart() {
		// An entity with no infos returns false instead of indexing an empty array.
		return infos.Length > 0 ? infos[0].type == EntityType.start : false;
	}

	private void setToEmpty() {
		isEmpty = true;
		leftOpen = true;
		rightOpen = true;
		topOpen = true;
		bottomOpen = true;
		SetSprite(World.empty);
	}

	public bool isEnd() {
		return infos.Length > 0 ? infos[0].type == EntityType.end : false;
	}

	private void initEnd() {
		SetSprite(Resources.Load<Sprite>("Sprites/Other/end"));
		isOperable = true;
	}

	public bool isCoin() {
		return infos.Length > 0 ? infos[0].type == EntityType.coin : false;
	}

	private void initCoin() {
		SetSprite(Resources.Load<Sprite>("Sprites/Other/coin"));
	}

	/// <summary>
	/// True only when a grid info exists and every info is grid, xGrid or yGrid.
	/// </summary>
	public bool isOnlyGrid() {
		if (gridInfo() == null) {
			return false;
		}
		foreach (EntityInfo info in infos) {
			if (info.type != EntityType.grid && info.type != EntityType.xGrid && info.type != EntityType.yGrid) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the first grid-kind info in order, or null when there is none.
	/// </summary>
	public EntityInfo? gridInfo() {
		foreach (EntityInfo info in infos) {
			if (info.type == EntityType.grid) { return info; }
			if (info.type == EntityType.xGrid) { return info; }
			if (info.type == EntityType.yGrid) { return info; }
		}
		return null;
	}

	public bool isGravity() {
		foreach (EntityInfo info in infos) {
			if (info.type == EntityType.gravity) { return true; }
		}
		return false;
	}

	public bool isExpander() {
		foreach (EntityInfo info in infos) {
			if (info.type == EntityType.expander) { return true; }
		}
		return false;
	}

	public bool isShrinker() {
		foreach (EntityInfo info in infos) {
			if (info.type == EntityType.shrinker) { return true; }
		}
		return false;
	}

	public bool isNormalizer() {
		foreach (EntityInfo info in infos) {
			if (info.type == EntityType.normalizer) { return true; }
		}
		return false;
	}

	public bool isLeftStart() {
		return isStart() && infos[0].detail == "left";
	}

	/// <summary>
	/// Returns false as soon as a gear of this puzzle is not a board kind. It returns true only if
	/// at least one gear of that puzzle was found and all of them are board or noneBlockBoard.
	/// </summary>
	public bool isOnlyBoard(string puzzleId) {
		bool onlyBoard = false;
		foreach (var tuple in puzzleAndGears()) {
			Puzzle puzzle = tuple.First;
			Gear gear = tuple.Second;
			if (puzzle.Id == puzzleId) {
				if (gear.type == GearType.board || gear.type == GearType.noneBlockBoard) {
					onlyBoard = true;
				} else {
					return false;
				}
			}
		}
		return onlyBoard;
	}

	/// <summary>
	/// With empty true this looks for a slot gear holding no item, otherwise for one holding an
	/// item. One matching slot gear is enough.
	/// </summary>
	public bool isSlot(bool empty) {
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			if (gear.type == GearType.slot) {
				if (empty && gear.item == null) {
					return true;
				}
				if (!empty && gear.item != null) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the item of the first unlocked teleporter. Locked teleporters are skipped, so null
	/// also results when every teleporter is locked.
	/// </summary>
	public Item teleporter() {
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			if (gear.type == GearType.teleporter && !gear.locked) {
				return gear.item;
			}
		}
		return null;
	}

	/// <summary>
	/// Item of the first slot gear. It is null when there is no slot or the slot is empty.
	/// </summary>
	public Item item() {
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			if (gear.type == GearType.slot) {
				return gear.item;
			}
		}
		return null;
	}

	public Item doorItem() {
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			if (gear.type == GearType.door) {
				return gear.item;
			}
		}
		return null;
	}

	private void initBoardView(string imageName) {
		// The phone and fall guides are not shown on Steam or Xbox, which leaves boardView null.
		if (imageName == "guidePhone" && Platform.isSteam) { return; }
		if (imageName == "guidePhone" && Platform.isXbox) { return; }
		if (imageName == "guideFall" && Platform.isSteam) { return; }
		if (imageName == "guideFall" && Platform.isXbox) { return; }
		GameObject boardViewObj = new GameObject();
		boardViewObj.name = "BoardView attached " + coor.String();
		boardView = boardViewObj.AddComponent<BoardView>();
		// The board is parented to the View on this object's transform parent instead of this
		// cell, and drawn on the Board sorting layer.
		boardView.SetParent(gameObject.transform.parent.gameObject.GetComponent<View>());
		boardView.ResetSorting("Board", 0);
		Sprite sprite = Resources.Load<Sprite>("Sprites/Guide/" + imageName);

		// A sprite with a Key or Xbox suffix replaces the default on that platform, but only if it
		// loads.
		if(Platform.isSteam){
			Sprite newSprite =Resources.Load<Sprite>("Sprites/Guide/" + imageName+"Key");
			if(newSprite != null){
				sprite = newSprite;
			}
		}
		if(Platform.isXbox){
			Sprite newSprite = Resources.Load<Sprite>("Sprites/Guide/" + imageName+"Xbox");
			if(newSprite != null){
				sprite = newSprite;
			}
		}

		boardView.init(sprite);
	}

	private void initDotView() {
		// The guard keeps a single dot when a cell has more than one dx/dy gear; initItemView
		// guards its item view the same way.
		if (dotView != null) { return; }
		GameObject dotObj = new GameObject();
		dotObj.name = "Dot";
		dotView = dotObj.AddComponent<View>();
		dotView.SetParent(this);
		// Drawn three orders above this cell so it appears over the cell sprite.
		dotView.ResetSorting(SortingLayerName, SortingOrder + 3);
		dotView.AddSpriteObject(Resources.Load<Sprite>("Sprites/Gear/dot"));
		ResetDotView();
	}

	private void initItemView(Item it, bool isFixed) {
		if (itemView != null) { return; }
		GameObject itemObj = new GameObject();
		itemObj.name = "Item";
		itemView = itemObj.AddComponent<ItemView>();
		itemView.SetParent(this);
		itemView.init(it, isFixed);
	}

	public void operate() {
		if (!isOperable) {
			return;
		}
		// Operates every gear on the cell, not only the first one.
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			gear.operate();
		}
	}

	public void update() {
		// Gears are applied in order, so when several set the same sprite or flag, the last one
		// wins.
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			if (gear.imageId != string.Empty) {
				SetSprite(Resources.Load<Sprite>("Sprites/Gear/" + gear.imageId));
			}
			if (gear.type == GearType.Lock) {
				// A locked lock closes all four sides at full alpha; an unlocked one opens them at
				// half alpha.
				leftOpen = !gear.locked;
				rightOpen = !gear.locked;
				topOpen = !gear.locked;
				bottomOpen = !gear.locked;
				SetAlpha(gear.locked ? 1f : 0.5f);
			} else if (gear.type == GearType.diodeLeft) {
				// A diode opens one side and closes the opposite one, and locking swaps the two.
				leftOpen = !gear.locked;
				rightOpen = gear.locked;
			} else if (gear.type == GearType.diodeRight) {
				rightOpen = !gear.locked;
				leftOpen = gear.locked;
			} else if (gear.type == GearType.diodeUp) {
				topOpen = !gear.locked;
				bottomOpen = gear.locked;
			} else if (gear.type == GearType.diodeDown) {
				bottomOpen = !gear.locked;
				topOpen = gear.locked;
			} else if (gear.type == GearType.board || gear.type == GearType.noneBlockBoard) {
				if (boardView != null) {
					boardView.config(gear.board);
				}
			} else if (gear.type == GearType.dx) {
				// gear.value is in cell units: W/0.95 undoes the 95% frame from AreaView. E.g. a
				// cell of 20 gives W 19, so value 1 moves dx by 20, one full cell.
				dx = gear.value * W / 0.95f;
				ResetPosition(originalX + dx, originalY + dy);
			} else if (gear.type == GearType.dy) {
				dy = gear.value * H / 0.95f;
				ResetPosition(originalX + dx, originalY + dy);
			} else if (gear.type == GearType.slot) {
				if (itemView != null) {
					itemView.config(gear.item);
				}
			} else if (gear.type == GearType.teleporter) {
				if (itemView != null) {
					itemView.config(gear.item);
				}
			}
		}
	}

	public bool movable() {
		foreach (var tuple in puzzleAndGears()) {
			Gear gear = tuple.Second;
			if (gear.type == GearType.dx || gear.type == GearType.dy) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds a new array each call, holding only the gear infos whose gear is present in its
	/// puzzle's gearDict.
	/// </summary>
	public Tuple<Puzzle, Gear>[] puzzleAndGears() {
		List<Tuple<Puzzle, Gear>> list = new List<Tuple<Puzzle, Gear>>();
		foreach (EntityInfo info in infos) {
			if (info.type == EntityType.gear) {
				var pair = info.gearIdAndPuzzleId();
				Puzzle puzzle = Puzzle.of(pair.b);
				if (puzzle.gearDict.ContainsKey(pair.a)) {
					Gear gear = puzzle.gearDict[pair.a];
					list.Add(new Tuple<Puzzle, Gear>(puzzle, gear));
				}
			}
		}
		return list.ToArray();
	}

	public bool containsPuzzle(string puzzleId) {
		foreach (var tuple in puzzleAndGears()) {
			Puzzle puzzle = tuple.First;
			if (puzzle.Id == puzzleId) {
				return true;
			}
		}
		return false;
	}

	public bool containsPuzzleDevice(string puzzleId) {
		foreach (var tuple in puzzleAndGears()) {
			Puzzle puzzle = tuple.First;
			Gear gear = tuple.Second;
			if (puzzle.Id == puzzleId && GearType.isDevice(gear.type)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Restores alpha on an existing overlay or creates it on first use. Each call raises the
	/// count; only temporary calls schedule checkHighlight one second later, so a permanent
	/// highlight is not counted down here.
	/// </summary>
	public void highlight(bool temporary) {
		if (highlightView != null) {
			highlightView.SetAlpha(1f);
		} else {
			GameObject highlightObj = new GameObject();
			highlightObj.name = "Highlight";
			highlightView = highlightObj.AddComponent<View>();
			highlightView.SetParent(this);
			highlightView.AddSpriteObject(Resources.Load<Sprite>("Sprites/Gear/highlight"));
			ResetHighlight();
		}
		highlightedCount += 1;
		if (temporary) {
			Invoke("checkHighlight", 1f);
		}
	}

	/// <summary>
	/// The overlay hides only once every outstanding highlight is released, and the clamp keeps the
	/// count from going negative.
	/// </summary>
	void checkHighlight() {
		highlightedCount -= 1;
		if (highlightedCount <= 0) {
			highlightedCount = 0;
			highlightView.SetAlpha(0f);
		}
	}

	/// <summary>
	/// The undisplaced centre is stored so dx/dy offsets sit on top of it instead of adding up over
	/// repeated layouts.
	/// </summary>
	public void ResetEntityFrame(float cx, float cy, float w, float h) {
		originalX = cx;
		originalY = cy;
		ResetFrame(cx + dx, cy + dy, w, h );
	}

	public void ResetBoardView() {
		if (boardView != null) {
			// The board is five cells wide and 2.4 cells tall, centred 4.2 cell heights above this
			// cell's position.
			boardView.ResetFrame(X, Y + H * 4.2f, W * 5f, H*2.4f);
		}
	}

	public override void ResetChildren() {
		base.ResetChildren();
		if (itemView != null) {
			itemView.ResetFrame(0, 0, W * itemScale, H * itemScale);
		}
		ResetDotView();
		ResetHighlight();
		// update runs after layout so dx/dy offsets use the new W and H.
		update();
	}

	private void ResetHighlight() {
		if (highlightView != null) {
			highlightView.gameObject.transform.localScale = Vector3.one;
			highlightView.ResetFrame(0, 0, W, H);
		}
	}

	private void ResetDotView() {
		if (dotView != null) {
			dotView.gameObject.transform.localScale = Vector3.one;
			// The dot is a quarter-size square centred on the cell's corner at (-W/2, -H/2).
			dotView.ResetFrame(-W * 0.5f, -H * 0.5f, W * 0.25f, H * 0.25f);
		}
	}

}
