/*
 * Drives the game map: it builds an AreaView per chapter area and a GridView per grid from a
 * coordinate-to-Area dictionary, then moves the goddess character over them by hand-written
 * collision checks against entity frames. Per-frame callers run gravity, checkGoddessStatus,
 * orientation, coin and current-area checks, and action turns a button press into operate, step,
 * climb or leap. Movement state lives in shared statics (GoddessStatus, GoddessSize,
 * GoddessOrientation, Gravity, Bag, Coin), so timed Tween and Later callbacks must restore the
 * status they set to busy. config must run before setInitialFrames, which lays out the areas and
 * sets eSize, the cell size that every distance scales by.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapView : View
{
	private GameObject goddessObj;
	private GoddessView goddessView;
	/// <summary>
	/// Horizontal sprite scale, kept between calls so the facing sprite is not flipped while
	/// falling.
	/// </summary>
	private float goddessScaleX = 1;
	private Tween tween;
	private Later later;
	/// <summary>
	/// Set for 0.2 s after a step lands so the landing in gravity does not play the heel sound a
	/// second time.
	/// </summary>
	private bool noFallLandingSound;
	
	/// <summary>
	/// Optional callbacks to the owner; each is checked for null before use.
	/// </summary>
	public GetCoinDelegate getCoinDelegate;
	public EndWithCardDelegate endWithCardDelegate;
	public UndoneDelegate undoneDelegate;
	public GetItemDelegate getItemDelegate;
	public SendFirstItemDelegate sendFirstItemDelegate;
	public ShowSnapShotDelegate showSnapShotDelegate;
	
	/// <summary>
	/// Goddess frame in map space; gCoreFrame is its central 40% width used for collisions,
	/// largerGCoreFrame the 65% width used for coin pickup, and aSmallValue a tolerance of a tenth
	/// of gf.Sht.
	/// </summary>
	private Frame gf { get { return goddessView.Frame; } }
	private Frame gCoreFrame { get { return new Frame (gf.cx, gf.cy, gf.w * 0.4f, gf.h); } }
	private Frame largerGCoreFrame { get { return new Frame (gf.cx, gf.cy, gf.w * 0.65f, gf.h); } }
	private float aSmallValue { get { return gf.Sht * 0.1f; } }
	
	/// <summary>
	/// Area views keyed by area coordinate; gridViewDict is keyed "areaCoor:gridCoor" as strings.
	/// </summary>
	private Dictionary<Coor,AreaView> areaViewDict = new Dictionary<Coor,AreaView> ();
	private Dictionary<string,GridView> gridViewDict = new Dictionary<string, GridView> ();
	private Coor curAreaCoor = Coor.Zero ();
	
	/// <summary>
	/// Returns the view of the current area, or a new AreaView on a fresh GameObject when the
	/// coordinate has no view, so callers get an object rather than null.
	/// </summary>
	private AreaView curAreaView()
	{
		if (areaViewDict.ContainsKey (curAreaCoor))
			return areaViewDict [curAreaCoor];
		return new GameObject().AddComponent<AreaView> ();
	}
	
	/// <summary>
	/// Areas whose view reports notClearable; their entities are always included in
	/// activeAreaViewsAndEntityViews.
	/// </summary>
	private HashSet<Coor> notClearableAreaCoors = new HashSet<Coor> ();
	/// <summary>
	/// Movable entities keyed "areaCoor:entityCoor"; nearByAreaViewsAndEntityViews appends all of
	/// them whatever their distance.
	/// </summary>
	private Dictionary<string, Tuple<AreaView,EntityView>> movableEntitiesDict = new Dictionary<string, Tuple<AreaView,EntityView>> ();
	
	/// <summary>
	/// Side length of one entity cell in map units; 1 until setInitialFrames reads the start slot
	/// width.
	/// </summary>
	private float eSize = 1;
	
	public override void Awake ()
	{
		base.Awake ();
	}
	
	/// <summary>
	/// Tween and Later are added first because later steps and all movement methods schedule work
	/// on them; goddess orientation depends on curAreaCoor set in initAreaViewDict.
	/// </summary>
	public void config (Dictionary<Coor, Area> areaDict)
	{
		tween = gameObject.AddComponent<Tween> ();
		later = gameObject.AddComponent<Later> ();
		
		initCoins (areaDict);
		
		initAreaViewDict (areaDict);
		initGoddessView ();
		
		computeMinAreaColAndRow (areaDict);
	}
	
	/// <summary>
	/// Registers coins placed in the areas before Coin.generateRandomCoins runs.
	/// </summary>
	private void initCoins (Dictionary<Coor, Area> areaDict)
	{
		foreach (Area area in areaDict.Values)
			readCoinsIn (area);
		Coin.generateRandomCoins ();
	}
	/// <summary>
	/// Only entities whose rounds contain Round.now count; each coin is recorded as an area
	/// coordinate plus entity coordinate pair.
	/// </summary>
	private void readCoinsIn(Area area)
	{
		foreach (KeyValuePair<Coor,Entity> objPair in area.entityDict) {
			if (objPair.Value.rounds.Contains (Round.now) == false)
				continue;
			if (objPair.Value.isCoin)
				Coin.unusedCoinAreaCoorAndCoors.Add (new Coor2 (area.coor, objPair.Key));
		}
	}
	
	/// <summary>
	/// If more than one area is a start area, the last one enumerated becomes the current area.
	/// </summary>
	private void initAreaViewDict (Dictionary<Coor, Area> areaDict)
	{
		foreach (Coor coor in areaDict.Keys) {
			Area area = areaDict [coor];
			addAreaViewOf (coor);
			if (area.isStartArea) {
				curAreaCoor = coor;
				areaViewDict [coor].startCoor = area.startCoor;
			}
		}
	}
	
	/// <summary>
	/// Looks the area up in Chapter.areaDict rather than the dictionary given to config, and
	/// returns without a view when it is absent there.
	/// </summary>
	private void addAreaViewOf(Coor coor)
	{
		if (Chapter.areaDict.ContainsKey (coor) == false)
			return;
		
		Area area = Chapter.areaDict [coor];
		
		GameObject areaObj = new GameObject ();
		areaObj.name = "Area" + coor.String ();
		
		AreaView av = areaObj.AddComponent<AreaView> ();
		av.init (this, area);
		areaViewDict [coor] = av;
		
		if (av.notClearable) {
			notClearableAreaCoors.Add (coor);
		}
		
		// Registers every movable entity so it can be found regardless of which grid cell it sits
		// in.
		foreach (GameObject eObj in av.movableEntityObjs) {
			EntityView ev = eObj.GetComponent<EntityView> ();
			string key = av.coor.String () + ":" + ev.coor.String ();
			movableEntitiesDict [key] = new Tuple<AreaView, EntityView> (av, ev);
		}
		
		
		foreach (Grid grid in av.grids) {
			GameObject gridObj = new GameObject ();
			gridObj.name = "Grid";
			GridView gridView = gridObj.AddComponent<GridView> ();
			gridView.SetParent (this);
			gridView.init (grid);
			
			// Only the first GridView for a key is stored in gridViewDict.
			string key = coor.String () + ":" + grid.coor.String ();
			if(gridViewDict.ContainsKey(key) == false)
				gridViewDict [key] = gridView;
		}
		
		// Puzzle.update runs once per area view that is added.
		Puzzle.update ();
	}
	private void initGoddessView()
	{
		goddessObj = new GameObject ();
		goddessObj.name = "Goddess";
		
		// Gravity scale 0 and frozen rotation keep the physics engine from moving the goddess; all
		// movement goes through ResetPosition and tweens.
		Rigidbody2D rb2D = goddessObj.AddComponent<Rigidbody2D> ();
		rb2D.freezeRotation = true;
		rb2D.angularDrag = 0;
		rb2D.gravityScale = 0;
		rb2D.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
		
		goddessView = goddessObj.AddComponent<GoddessView> ();
		goddessView.initIn (this);
		goddessView.ResetSorting ("Goddess", 5);
		
		// Facing starts left or right as the start entity says; without a start entity the
		// previous orientation stays.
		GameObject startObj = curAreaView ().startEntityObj ();
		if(startObj != null)
		{
			EntityView startEv = startObj.GetComponent<EntityView>();
			GoddessOrientation.now = startEv.isLeftStart() ? GoddessOrientationEnum.left : GoddessOrientationEnum.right;
		}
	}
	
	public Vector3 GoddessPositionInMap()
	{
		return goddessObj.transform.localPosition;
	}
	
	/// <summary>
	/// Runs the movement for the current status, then checkRun may switch between stand and run for
	/// the next call.
	/// </summary>
	public void checkGoddessStatus ()
	{
		switch (GoddessStatus.now) {
		case GoddessStatusEnum.stand:		goddessView.stand(); break;
		case GoddessStatusEnum.fall:		goddessFall (); break;
		case GoddessStatusEnum.run:			goddessRun(); break;
		case GoddessStatusEnum.busy: 		break;
		case GoddessStatusEnum.end: 		break;
		}
		checkRun ();
	}
	
	/// <summary>
	/// Only grounded and ready goddesses switch: a held direction turns stand into run, a released
	/// one turns run into stand.
	/// </summary>
	private void checkRun()
	{
		if (GoddessStatus.inAir)
			return;
		
		if (GoddessStatus.readyToRun() == false)
			return;
		
		if (GoddessStatus.directionBtnIsDown && GoddessStatus.now == GoddessStatusEnum.stand)
			GoddessStatus.now = GoddessStatusEnum.run;
		if (GoddessStatus.directionBtnIsDown == false && GoddessStatus.now == GoddessStatusEnum.run)
			GoddessStatus.now = GoddessStatusEnum.stand;
	}
	
	/// <summary>
	/// Speed is 2 cells scaled by size: 1.5x large, 0.75x small. With eSize 1 and normal size,
	/// deltaX is 0.1 per 1/60 s, scaled by Time.deltaTime so it is frame-rate independent; a
	/// blocked side leaves deltaX at 0.
	/// </summary>
	private void goddessRun ()
	{
		if (GoddessStatus.isTeleporting)
			return;
		
		if (GoddessStatus.changingSize || GoddessStatus.now == GoddessStatusEnum.busy)
			return;
		
		float deltaX = 0;
		
		goddessView.run ();
		float goddessSpeed = eSize * 2;
		
		if (GoddessSize.now == GoddessSizeEnum.large)
			goddessSpeed *= 1.5f;
		
		if (GoddessSize.now == GoddessSizeEnum.small)
			goddessSpeed *= 0.75f;
		
		if (goddessLeftIsClear() && GoddessOrientation.now == GoddessOrientationEnum.left)
			deltaX = -goddessSpeed * 0.05f;
		
		if (goddessRightIsClear() && GoddessOrientation.now == GoddessOrientationEnum.right)
			deltaX = goddessSpeed * 0.05f;
		
		deltaX *= 60 * Time.deltaTime;
		goddessView.ResetPosition (goddessView.X + deltaX, goddessView.Y);
		// Horizontal speed is set so a fall that starts from running keeps forward momentum.
		GoddessStatus.xSpeed = 0.05f;
	}
	
	/// <summary>
	/// Vertical speed follows Gravity.value, so inverted gravity moves the goddess upward; the step
	/// per frame is clamped to 0.5 map units.
	/// </summary>
	private void goddessFall ()
	{
		goddessView.fall ();
		
		GoddessStatus.ySpeed = Gravity.value * 0.25f;
		float deltaY = -1f * eSize*2 * GoddessStatus.ySpeed * (GoddessSize.now == GoddessSizeEnum.large ? 1.0f : 0.75f) * 50 * Time.deltaTime;
		if (Mathf.Abs (deltaY) > 0.5f)
			deltaY = Mathf.Sign(deltaY) * 0.5f;
		
		float deltaX = 0;
		
		Tuple<EntityView,TouchType>[] entityTuples = entityViewsHitByGoddess ();
		// Facing a blocked side pushes back by 0.1, multiplied by the orientation sign below;
		// otherwise xSpeed drifts forward and decays by 0.0025 each call, so 0.05 reaches 0 after
		// 20 falling frames.
		if ((GoddessOrientation.isLeft && !goddessLeftIsClear ()) || (GoddessOrientation.isRight && !goddessRightIsClear ())) {
			GoddessStatus.xSpeed = 0;
			deltaX = -0.1f;
		} else {
			deltaX = GoddessStatus.xSpeed;
			
			if (GoddessStatus.xSpeed > 0)
				GoddessStatus.xSpeed -= 0.0025f;
		}
		deltaX *= eSize*2 * GoddessOrientation.value * 40 * Time.deltaTime;
		
		Frame f = goddessView.Frame.changedBy(deltaX, deltaY);
		goddessView.ResetPosition (f.cx, f.cy);
	}
	
	/// <summary>
	/// The sprite is mirrored vertically under inverted gravity; horizontal facing only updates
	/// when not falling.
	/// </summary>
	public void checkGoddessOrientationAndGravity()
	{
		if (GoddessStatus.now == GoddessStatusEnum.busy)
			return;
		
		float goddessScaleY = Gravity.isNormal ? 1 : -1;
		
		if (GoddessStatus.now != GoddessStatusEnum.fall)
			goddessScaleX = GoddessOrientation.now == GoddessOrientationEnum.left ? -1 : 1;
		
		goddessObj.transform.localScale = new Vector3(goddessScaleX, goddessScaleY, 1);
	}
	
	/// <summary>
	/// Skips when the core frame has collapsed to almost no width, as it does during the teleport
	/// squash.
	/// </summary>
	public void checkCoin()
	{
		if (gCoreFrame.w < 0.0001f)
			return;
		
		Tuple<AreaView,EntityView>[] tuples = nearByAreaViewsAndEntityViews ();
		foreach (Tuple<AreaView,EntityView> tuple in tuples) {
			AreaView av = tuple.First;
			EntityView ev = tuple.Second;
			if (ev.isCoin ()) {
				if (frameOf (ev).intersects (largerGCoreFrame) && GoddessStatus.isTeleporting == false)
					getCoin (ev, av);
			}
		}
	}
	
	/// <summary>
	/// Snaps the goddess onto the first nearby entity that overlaps the core horizontally and
	/// contains her foot edge. With eSize 1, gf.h 2 and Gravity.value 1, her center goes to cf.cy +
	/// 1.5, resting exactly on top.
	/// </summary>
	private void adjustGoddessY ()
	{
		var y = Gravity.isNormal ? gf.MinY : gf.MaxY;
		Tuple<AreaView,EntityView>[] tuples = nearByAreaViewsAndEntityViews ();
		foreach (Tuple<AreaView,EntityView> tuple in tuples) {
			EntityView ev = tuple.Second;
			Frame cf = frameOf (ev);
			if (gCoreFrame.MinX >= cf.MaxX)
				continue;
			if (gCoreFrame.MaxX <= cf.MinX)
				continue;
			if (Expandfloat.between (y, cf.MinY, cf.MaxY) == false)
				continue;
			float newY = cf.cy + Gravity.value * (eSize * 0.5f + gf.h * 0.5f);
			goddessView.ResetPosition (gf.cx, newY);
			break;
		}
	}
	
	/// <summary>
	/// Enters fall when unsupported; on landing it resets speeds, chooses run or stand from the
	/// direction button and snaps to the floor. Teleporting suspends both transitions.
	/// </summary>
	public void gravity ()
	{
		if (GoddessStatus.now == GoddessStatusEnum.busy)
			return;
		
		if (goddessInAir ()) {
			if (GoddessStatus.isTeleporting)
				return;
			else
				GoddessStatus.now = GoddessStatusEnum.fall;
		} else {
			if (GoddessStatus.isTeleporting)
				return;
			else if (GoddessStatus.now == GoddessStatusEnum.fall)
			{
				goddessView.ResetFrameIdx ();
				GoddessStatus.now = GoddessStatus.directionBtnIsDown ? GoddessStatusEnum.run : GoddessStatusEnum.stand;
				GoddessStatus.xSpeed = 0;
				GoddessStatus.ySpeed = 0;
				adjustGoddessY ();
				if(noFallLandingSound == false)
					Sound.PlayHeel ();
				return;
			}
		}
	}
	
	/// <summary>
	/// Picks the first area whose frame contains the goddess center and differs from the current
	/// one; when none does, the current area stays.
	/// </summary>
	public void updateCurAreaView ()
	{
		foreach (AreaView av in areaViewDict.Values) {
			Coor newCurCoor = curAreaView ().coor;
			Frame frame = av.Frame;
			if (frame.contains (gf.cx, gf.cy))
				newCurCoor = av.coor;
			if (newCurCoor != curAreaView ().coor) {
				changeCurAreaCoorTo (newCurCoor);
				break;
			}
		}
	}
	
	/// <summary>
	/// Order of preference: operate the entity underfoot, step up, climb, then leap. Nothing
	/// happens in the air, at the end, while busy, teleporting or changing size.
	/// </summary>
	public void action ()
	{
		if (GoddessStatus.inAir)
			return;
		if (GoddessStatus.now == GoddessStatusEnum.end)
			return;
		
		if (GoddessStatus.now == GoddessStatusEnum.busy)
			return;
		if (GoddessStatus.isTeleporting)
			return;
		if (GoddessStatus.changingSize)
			return;
		
		EntityView ev = goddessOnOperableEntity ();
		if (ev) {
			goddessStomp ();
			// The entity is activated 0.26 s into the 0.4 s stomp.
			later.Run (0.26f, delegate() {activateEntityView(ev); });
			return;
		}
		
		ev = stepableEntityView ();
		if (ev) {
			goddessStepTo (ev);
			return;
		}
		
		ev = climbableEntityView ();
		if (ev) {
			goddessClimbTo (ev);
			return;
		}
		
		goddessLeap ();
	}
	private void goddessStomp ()
	{
		if (GoddessStatus.now == GoddessStatusEnum.end)
			return;
		GoddessStatus.now = GoddessStatusEnum.busy;
		goddessView.stomp ();
		// Returns to stand after the stomp unless the level ended meanwhile.
		later.Run (0.400f, delegate() {
			if (GoddessStatus.now != GoddessStatusEnum.end)
				GoddessStatus.now = GoddessStatusEnum.stand;
		});
	}
	/// <summary>
	/// Horizontal momentum is cleared so the goddess does not drift after gravity flips.
	/// </summary>
	private void toggleGravity()
	{
		GoddessStatus.xSpeed = 0;
		Gravity.toggle ();
	}
	/// <summary>
	/// Keeps the feet on the current floor: with normal gravity the new frame's bottom equals the
	/// old bottom. changingSize stays true for the 0.5 s tween and blocks run and action.
	/// </summary>
	private void changeGoddessSizeTo(GoddessSizeEnum goddessSize)
	{
		GoddessSize.now = goddessSize;
		
		float gSize = eSize * 2 * GoddessSize.value;
		float x = gf.cx, y = Gravity.isNormal ? gf.MinY + gSize * 0.5f : gf.MaxY - gSize * 0.5f;
		Frame frame = new Frame (x, y, gSize, gSize);
		
		GoddessStatus.changingSize = true;
		tween.ChangeView (goddessView, frame, 0f, 0.5f, delegate() {
			GoddessStatus.changingSize = false;
		});
	}
	/// <summary>
	/// Converts an entity's area-local position to map space by adding its area view's offset; an
	/// unknown area falls back to the current area.
	/// </summary>
	private Frame frameOf(EntityView ev)
	{
		AreaView av = curAreaView ();
		if (areaViewDict.ContainsKey (ev.areaCoor))
			av = areaViewDict [ev.areaCoor];
		return new Frame (ev.X + av.X, ev.Y + av.Y, ev.W, ev.H);
	}
	/// <summary>
	/// Rows searched depend on size: -1 small, -3 and -2 normal, -6 to -4 large.
	/// GoddessOrientation.intValue * 100 starts as a far bound in the facing direction, and each
	/// hit nearer than the bound replaces it, so the nearest column wins.
	/// </summary>
	private EntityView climbableEntityView ()
	{
		int[] searchValues = new int[]{ -3, -2 };
		if (GoddessSize.now == GoddessSizeEnum.small)
			searchValues = new int[] { -1 };
		if (GoddessSize.now == GoddessSizeEnum.large)
			searchValues = new int[] { -6, -5, -4 };
		
		int standardValue = GoddessOrientation.intValue * 100;
		EntityView result = null;
		foreach (int value in searchValues) {
			EntityView ev = nearestForwardEntityView (value, gf.w * 0.6f, true, false);
			if (ev != null) {
				if((GoddessOrientation.isRight && ev.coor.col < standardValue) || (GoddessOrientation.isLeft && ev.coor.col > standardValue))
				{
					standardValue = ev.coor.col;
					result = ev;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Small goddesses never step; normal ones check the row at foot level only, large ones fall
	/// back to rows -2 and -3.
	/// </summary>
	private EntityView stepableEntityView()
	{
		if (GoddessSize.now == GoddessSizeEnum.small)
			return null;
		
		EntityView nv = nearestForwardEntityView (-1, goddessView.W * 1.1f, false, true);
		if (GoddessSize.now == GoddessSizeEnum.normal)
			return nv;
		
		if (GoddessSize.now == GoddessSizeEnum.large)
			return nv ?? nearestForwardEntityView (-2, goddessView.W, false, true) ?? nearestForwardEntityView (-3, goddessView.W, false, true);
		
		return null;
	}
	/// <summary>
	/// Lands on top of the target, 0.4 of its width back from its center toward the goddess, with
	/// up to 0.05 random horizontal jitter.
	/// </summary>
	private void goddessStepTo (EntityView ev)
	{
		GoddessStatus.now = GoddessStatusEnum.busy;
		
		Frame frame = frameOf (ev);
		float x = frame.cx - GoddessOrientation.value * frame.w * 0.4f;
		float y = Gravity.isNormal ? frame.MaxY + gf.h * 0.5f : frame.MinY - gf.h * 0.5f;
		
		goddessView.step ();
		x += Random.Range (-0.05f, 0.05f);
		tween.MoveView (goddessView, x, y, 0.300f, delegate() {
			goddessView.ResetFrameIdx ();
			GoddessStatus.now = GoddessStatus.directionBtnIsDown ? GoddessStatusEnum.run : GoddessStatusEnum.stand;
			Sound.PlayHeel ();
			noFallLandingSound = true;
			later.Run(0.2f, delegate() { noFallLandingSound = false; });
		});
	}
	/// <summary>
	/// Finds the first entity ahead in a row relative to the feet. With normal gravity and dRow -1,
	/// the entity's top must lie between gf.MinY and one cell above it, plus aSmallValue; dRow -2
	/// shifts that band a cell higher. Its center must lie from 0.9 cells to 1.15 cells plus
	/// maxDistance ahead of the goddess, measured from the entity underfoot when there is one.
	/// </summary>
	private EntityView nearestForwardEntityView (int dRow, float maxDistance, bool toClimb, bool toStep)
	{
		EntityView uev = entityViewExactlyUnderGoddess ();
		
		float nowX = gCoreFrame.cx;
		if (uev != null)
			nowX = frameOf (uev).cx;
		
		float minX = nowX + eSize * 0.9f * GoddessOrientation.value;
		float maxX = nowX + ((eSize * 1.15f) + maxDistance) * GoddessOrientation.value;
		
		foreach (Tuple<AreaView,EntityView> tuple in activeAreaViewsAndEntityViews()) {
			EntityView ev = tuple.Second;
			if (ev.isCoin ())
				continue;

			Frame cf = frameOf (ev);
			
			bool rowMatch = false;
			if (Gravity.isNormal) {
				if (Expandfloat.between (cf.MaxY, gf.MinY - eSize * (dRow + 1) + aSmallValue, gf.MinY - eSize * dRow + aSmallValue))
					rowMatch = true;
			} else {
				if (Expandfloat.between (cf.MinY, gf.MaxY + eSize * (dRow + 1) - aSmallValue, gf.MaxY + eSize * dRow - aSmallValue))
					rowMatch = true;
			}
			if (rowMatch == false)
				continue;
			
			if (Expandfloat.between (cf.cx, minX, maxX) == false)
				continue;
			
			// Climb and step targets need a closed surface facing the goddess's feet and free
			// space per entityViewIsClimbable; blockers need an open gap in front and a closed
			// facing side. An entity with a door item only qualifies while the bag lacks that
			// item.
			if (toClimb || toStep) {
				if (entityViewIsClimbable (ev, toStep)) {
					if ((Gravity.isNormal && ev.topOpen == false) || (Gravity.isNormal == false && ev.bottomOpen == false)) {
						if (ev.doorItem () != null) {
							if (Bag.contains (ev.doorItem ()) == false)
								return ev;
						} else {
							return ev;
						}
					}
				}
			} else {
				if (entityFrontIsEmpty (ev)) {
					if ((GoddessOrientation.now == GoddessOrientationEnum.left && ev.rightOpen == false) || (GoddessOrientation.now == GoddessOrientationEnum.right && ev.leftOpen == false)) {
						if (ev.doorItem () != null) {
							if (Bag.contains (ev.doorItem ()) == false)
								return ev;
						} else {
							return ev;
						}
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Builds a rectangle in the gap between the goddess and the entity and reports whether nothing
	/// closed blocks it. When the gap is under half the core width, it is measured from the core's
	/// near edge instead.
	/// </summary>
	private bool entityFrontIsEmpty (EntityView ev)
	{
		Frame ef = frameOf (ev);
		
		float nowX = gCoreFrame.cx;
		if (entityViewExactlyUnderGoddess () != null)
			nowX = frameOf (entityViewExactlyUnderGoddess ()).cx;
		
		float distance = GoddessOrientation.isRight ? ef.MinX - (nowX + eSize * 0.5f) : nowX - eSize * 0.5f - ef.MaxX;
		if (distance < gCoreFrame.w * 0.5f)
			distance = GoddessOrientation.isRight ? ef.MinX - gCoreFrame.MinX : gCoreFrame.MaxX - ef.MaxX;
		
		float w = distance - gCoreFrame.w * 0.2f;
		float h = gCoreFrame.h * 0.8f;
		
		float centerX = GoddessOrientation.isRight ? ef.MinX - distance + gCoreFrame.w * 0.1f : ef.MaxX + gCoreFrame.w * 0.1f;
		centerX += w * 0.5f;
		float centerY = gCoreFrame.MinY + gCoreFrame.h * 0.1f + h * 0.5f;
		Frame rect = new Frame (centerX, centerY, w, h);
		
		TouchType touchType = GoddessOrientation.isRight ? TouchType.left : TouchType.right;
		
		return rectIsEmpty (rect, touchType);
	}
	/// <summary>
	/// Checks two rectangles: a strip along the entity's near face, the goddess's path up, and a
	/// strip above its surface, the space she will occupy. Both must be empty; when stepping, the
	/// gap in front must be empty too.
	/// </summary>
	private bool entityViewIsClimbable (EntityView ev, bool toStep)
	{
		if (toStep && entityFrontIsEmpty (ev) == false)
			return false;
		
		Frame ef = frameOf (ev);
		
		float h = gCoreFrame.h * 0.9f + (toStep ? ef.h * 0.8f : gCoreFrame.h * 0.9f);
		float w = eSize * 0.8f;
		float centerX = w * 0.5f + (GoddessOrientation.isRight ? ef.MinX - eSize * 0.9f : ef.MaxX + eSize * 0.1f);
		float centerY = h * 0.5f + (Gravity.isNormal ? ef.MaxY - (toStep ? ef.h * 0.8f : gCoreFrame.h * 0.9f) : ef.MinY - gCoreFrame.h * 0.9f);
		Frame clockwiseRectToContainAB = new Frame (centerX, centerY, w, h);
		
		h = gCoreFrame.h * 0.8f;
		centerX = w * 0.5f + (GoddessOrientation.isRight ? ef.MinX + eSize * 0.1f : ef.MaxX - eSize * 0.9f);
		centerY = h * 0.5f + (Gravity.isNormal ? ef.MaxY + gCoreFrame.h * 0.1f : ef.MinY - gCoreFrame.h * 0.9f);
		Frame anticlockwiseRectToContainCD = new Frame (centerX, centerY, w, h);
		
		TouchType ytt = Gravity.isNormal ? TouchType.top : TouchType.bottom;
		TouchType xtt = GoddessOrientation.isRight ? TouchType.left : TouchType.right;
		
		return rectIsEmpty (clockwiseRectToContainAB, ytt) && rectIsEmpty (anticlockwiseRectToContainCD, xtt);
	}
	/// <summary>
	/// Ignores coins, empty entities and doors whose item is in the bag; an overlapping entity
	/// blocks only if its side named by touchType is closed.
	/// </summary>
	private bool rectIsEmpty (Frame rect, TouchType touchType)
	{
		foreach (Tuple<AreaView,EntityView> tuple in activeAreaViewsAndEntityViews()) {
			EntityView ev = tuple.Second;
			if (ev.isCoin () || ev.isEmpty)
				continue;
			
			if (ev.doorItem () != null) {
				if (Bag.contains (ev.doorItem ()))
					continue;
			}
			
			Frame ef = frameOf (ev);
			
			if (rect.intersects (ef)) {
				if (touchType == TouchType.left && ev.leftOpen == false ||
					touchType == TouchType.right && ev.rightOpen == false ||
						touchType == TouchType.top && ev.topOpen == false ||
						touchType == TouchType.bottom && ev.bottomOpen == false)
					return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Corner x and y are the entity's near top edge (near bottom under inverted gravity); xd and
	/// yd are the facing and gravity signs. climb2Positions gives ten points along the edge from
	/// just below the surface to just above it for the climb2 animation.
	/// </summary>
	private void goddessClimbTo(EntityView entityView)
	{
		Frame frame = frameOf (entityView);
		
		float x = GoddessOrientation.isRight ? frame.MinX : frame.MaxX;
		float xd = GoddessOrientation.isRight ? 1 : -1;
		float y = Gravity.isNormal ? frame.MaxY : frame.MinY;
		float yd = Gravity.isNormal ? 1 : -1;
		
		float aX = x - xd * gf.w * 0.05f;
		float aY = y - yd * gf.h * 0.45f;
		
		float bX = x - xd * gf.w * 0.01f;
		float bY = y - yd * gf.h * 0.48f;
		
		float dX = x - 0 * xd * gf.w * 0.01f;
		float dY = y + yd * gf.h * 0.5f;
		
		float eX = x + xd * gf.w * 0.2f;
		float eY = y + yd * gf.h * 0.5f;
		
		goddessView.climb2Positions = new Vector2[] {
			new Vector2(x, y - yd * gf.h * 0.48f),
			new Vector2(x, y - yd * gf.h * 0.30f),
			new Vector2(x, y - yd * gf.h * 0.18f),
			new Vector2(x, y - yd * gf.h * 0.02f),
			new Vector2(x, y + yd * gf.h * 0.08f),
			new Vector2(x, y + yd * gf.h * 0.20f),
			new Vector2(x, y + yd * gf.h * 0.29f),
			new Vector2(x, y + yd * gf.h * 0.39f),
			new Vector2(x, y + yd * gf.h * 0.42f),
			new Vector2(x, y + yd * gf.h * 0.48f),
		};
		
		GoddessStatus.now = GoddessStatusEnum.busy;
		goddessView.climb1 ();
		// Chained callbacks: move to a over 0.35 s, nudge to b, play climb2, wait 0.52 s, then
		// climb3 while moving onto the surface at e. Status stays busy until the last callback.
		tween.MoveView (goddessView, aX, aY, 0.35f, delegate() {
			tween.MoveView (goddessView, bX, bY, 0.03f, 0.03f, delegate() {
				goddessView.climb2 (0.4f);
				later.Run (0.52f, delegate() {
					goddessView.climb3 (0.7f);
					tween.MoveView (goddessView, eX, eY, 0.03f, 0.6f, delegate() {
						goddessView.ResetFrameIdx ();
						GoddessStatus.now = GoddessStatus.directionBtnIsDown ? GoddessStatusEnum.run : GoddessStatusEnum.stand;
						return;
					});
					return;
				});
				return;
			});
			return;
		});
	}
	
	/// <summary>
	/// Targets two goddess widths ahead (1.6 when small); any blocker in rows -leapingRange to -1
	/// pulls the target back so the core stops short of it. With GoddessSize.value 1, rows -2 and
	/// -1 are checked.
	/// </summary>
	private void goddessLeap()
	{
		GoddessStatus.now = GoddessStatusEnum.busy;
		
		float width = goddessView.W * (GoddessSize.now == GoddessSizeEnum.small ? 1.6f : 2);
		float x = gf.cx + GoddessOrientation.value * width;
		float y = gf.cy;
		
		int leapingRange = (int)(GoddessSize.value * 2);
		for (int dRow = -leapingRange; dRow <= -1; dRow++) {
			EntityView blocker = nearestForwardEntityView (dRow, width * 1.1f, false, false);
			if (blocker != null) {
				Frame bf = frameOf (blocker);
				float xX = bf.cx - GoddessOrientation.value * (bf.w * 0.5f + gCoreFrame.w * 0.7f);
				if ((GoddessOrientation.isRight && xX < x) || (GoddessOrientation.isLeft && xX > x))
					x = xX;
			}
		}
		
		GoddessStatus.xSpeed = 0.05f;
		goddessView.leap ();
		
		// Probe under the landing point; the heel sound plays only if something with a closed top
		// is there.
		Frame finalAreaBelow = new Frame (x, Gravity.isNormal ? y - gCoreFrame.h * 0.5f - eSize * 0.5f : y + gCoreFrame.h * 0.5f + eSize * 0.5f, eSize * 0.8f, eSize * 0.8f);
		
		tween.MoveView (goddessView, x, y, 0.5f, delegate() {
			goddessView.ResetFrameIdx ();
			if (goddessInAir ())
				GoddessStatus.now = GoddessStatusEnum.fall;
			else
				GoddessStatus.now = GoddessStatus.directionBtnIsDown ? GoddessStatusEnum.run : GoddessStatusEnum.stand;
			if (rectIsEmpty (finalAreaBelow, TouchType.top) == false)
				Sound.PlayHeel ();
		});
	}
	
	/// <summary>
	/// Returns every entity in the not-clearable areas, the current area and its neighbors, coins
	/// and movables included.
	/// </summary>
	private Tuple<AreaView,EntityView>[] activeAreaViewsAndEntityViews()
	{
		List<Tuple<AreaView,EntityView>> result = new List<Tuple<AreaView, EntityView>> ();
		
		HashSet<Coor> excludedAreaCoors = new HashSet<Coor> (notClearableAreaCoors);
		foreach(Coor coor in curAreaView().coor.selfAndNeighbors())
			excludedAreaCoors.Add(coor);
		
		foreach(Coor coor in excludedAreaCoors)
		{
			if(areaViewDict.ContainsKey(coor))
			{
				AreaView av = areaViewDict[coor];
				foreach(GameObject eObj in av.entityObjDict.Values)
				{
					EntityView ev = eObj.GetComponent<EntityView>();
					result.Add(new Tuple<AreaView, EntityView>(av, ev));
				}
			}
		}
		return result.ToArray();
	}
	
	/// <summary>
	/// Returns the fixed entities in grid cells around the goddess, plus all movables. Until the
	/// current area has a width it falls back to the active list.
	/// </summary>
	public Tuple<AreaView,EntityView>[] nearByAreaViewsAndEntityViews ()
	{
		int areaSize = Size.areaSize;
		
		if (curAreaView ().W < 0.1)
			return activeAreaViewsAndEntityViews ();
		
		List<Tuple<AreaView,EntityView>> result = new List<Tuple<AreaView,EntityView>> ();
		
		Vector2 v = new Vector2 (goddessView.X - curAreaView ().X, goddessView.Y - curAreaView ().Y);
		float entitySize = curAreaView ().W / areaSize;
		// Row index counts from the top of the area. colF and rowF are cell indices relative to
		// the current area; the window is 3 columns and 2 rows each side, scaled by
		// GoddessSize.value when it is at least 1.
		float colF = v.x / entitySize + areaSize * 0.5f;
		float rowF = areaSize - (v.y / entitySize + areaSize * 0.5f);
		float rowCount = 2 * (GoddessSize.value < 1 ? 1 : GoddessSize.value);
		float colCount = 3 * (GoddessSize.value < 1 ? 1 : GoddessSize.value);
		for (int intCol = (int)(colF - colCount); intCol <= (int)(colF + colCount); intCol++) {
			for (int intRow = (int)(rowF - rowCount); intRow <= (int)(rowF + rowCount); intRow++) {
				Coor av = curAreaCoor;
				Coor ec = new Coor (intCol, intRow);
				
				int ecd = 0;
				int ecr = 0;
				int avd = 0;
				int avr = 0;
				// An index past an area edge wraps into the neighboring area. With areaSize 10,
				// column -1 becomes column 9 of the area to the left.
				if (ec.col < 0) {
					ecd += areaSize;
					avd--;
				}
				if (ec.col >= areaSize) {
					ecd -= areaSize;
					avd++;
				}
				if (ec.row < 0) {
					ecr += areaSize;
					avr--;
				}
				if (ec.row >= areaSize) {
					ecr -= areaSize;
					avr++;
				}
				
				av = new Coor (av.col + avd, av.row + avr);
				ec = new Coor (ec.col + ecd, ec.row + ecr);
				
				if (areaViewDict.ContainsKey (av)) {
					AreaView avobj = areaViewDict [av];
					if (avobj.entityObjDict.ContainsKey (ec)) {
						EntityView evobj = avobj.entityObjDict [ec].GetComponent<EntityView> ();
						// Movables are skipped here because they are appended after the loop.
						if (evobj.movable () == false)
							result.Add (new Tuple<AreaView,EntityView> (avobj, evobj));
					}
				}
			}
		}
		
		foreach(Tuple<AreaView,EntityView> mvTuple in movableEntitiesDict.Values)
		{
			result.Add(mvTuple);
		}
		
		return result.ToArray ();
	}
	
	/// <summary>
	/// Lists nearby entities whose closed side the core touches. As a side effect, any coin the
	/// core touches is collected, even in calls made only to test for walls or floors.
	/// </summary>
	private Tuple<EntityView,TouchType>[] entityViewsHitByGoddess()
	{
		List<Tuple<EntityView,TouchType>> entityTuples = new List<Tuple<EntityView, TouchType>> ();
		foreach (Tuple<AreaView,EntityView> tuple in nearByAreaViewsAndEntityViews()) {
			AreaView av = tuple.First;
			EntityView ev = tuple.Second;
			
			if (ev.isEmpty)
				continue;
			
			Frame cf = ev.Frame.convertFrom (av);
			TouchType touchType = gCoreFrame.touch (cf);	
			if (ev.isCoin () && touchType != TouchType.none)
				getCoin (ev, av);
			if (touchType == TouchType.top && ev.topOpen == false ||
				touchType == TouchType.bottom && ev.bottomOpen == false ||
					touchType == TouchType.left && ev.leftOpen == false ||
					touchType == TouchType.right && ev.rightOpen == false)
			{
				if(ev.doorItem() != null)
				{
					Item item = ev.doorItem();
					if(Bag.contains(item) == false)
						entityTuples.Add (new Tuple<EntityView, TouchType> (ev, touchType));
				}
				else
					entityTuples.Add (new Tuple<EntityView, TouchType> (ev, touchType));
			}
		}
		return entityTuples.ToArray ();
	}
	
	/// <summary>
	/// The delegate gets the coin's frame before it is removed; removing it from entityObjDict
	/// keeps later scans from collecting it again.
	/// </summary>
	public void getCoin(EntityView ev, AreaView av)
	{
		if (getCoinDelegate != null)
			getCoinDelegate (ev, frameOf (ev));
		Coin.deActivateCoin (av.coor, ev.coor);
		av.entityObjDict.Remove (ev.coor);
	}
	private EntityView goddessOnOperableEntity() {
		EntityView ev = entityViewExactlyUnderGoddess ();
		if (ev != null && ev.isOperable)
			return ev;
		return null;
	}
	/// <summary>
	/// Among entities whose top (bottom under inverted gravity) the core touches, returns the one
	/// whose center is horizontally closest to the goddess center; 999999 is a starting bound.
	/// </summary>
	private EntityView entityViewExactlyUnderGoddess()
	{
		TouchType tt = Gravity.isNormal ? TouchType.top : TouchType.bottom;
		EntityView[] evs = new List<Tuple<EntityView,TouchType>> (entityViewsHitByGoddess ()).FindAll (tuple => tuple.Second == tt).ConvertAll (tuple => tuple.First).ToArray ();
		if (evs.Length == 0)
			return null;

		EntityView result = evs [0];
		float minXDiff = 999999;
		foreach (EntityView ev in evs) {
			Frame f = frameOf (ev);
			float xDiff = Mathf.Abs (f.cx - gf.cx);
			if (xDiff < minXDiff) {
				result = ev;
				minXDiff = xDiff;
			}
		}
		return result;
	}
	/// <summary>
	/// Busy counts as supported, so tweens are not interrupted by falling. The probe is a cell-high
	/// box at the feet, widened by nearly one cell and shifted 0.45 cells toward the body; any
	/// closed entity below the goddess center whose surface point falls inside it supports her.
	/// </summary>
	private bool goddessInAir ()
	{
		if (GoddessStatus.now == GoddessStatusEnum.busy)
			return false;
		
		Frame tf = new Frame (gCoreFrame.cx, gCoreFrame.cy - Gravity.value * (gCoreFrame.h * 0.5f), gCoreFrame.w + eSize - gCoreFrame.w * 0.1f, eSize);
		tf = tf.changedBy(0, Gravity.value * eSize * 0.45f);
		
		Tuple<AreaView,EntityView>[] tuples = nearByAreaViewsAndEntityViews ();
		foreach (Tuple<AreaView,EntityView> tuple in tuples) {
			AreaView av = tuple.First;
			EntityView ev = tuple.Second;
			float evY = ev.Frame.cy + av.Y;
			if (ev.isCoin ())
				continue;
			if (ev.isEmpty)
				continue;
			if (Gravity.isNormal) {
				if (ev.topOpen)
					continue;
				if (evY > gf.cy)
					continue;
			} else {
				if (ev.bottomOpen)
					continue;
				if (evY < gf.cy)
					continue;
			}
			
			float evX = ev.Frame.cx + av.X;
			float onY = (Gravity.isNormal ? ev.Frame.MaxY : ev.Frame.MinY) + av.Y;
			if (tf.contains (evX, onY)) {
				if(ev.doorItem() != null)
				{
					Item item = ev.doorItem();
					if(Bag.contains(item) == false)
						return false;
				}
				else
					return false;
			}
		}
		return true;
	}
	
	
	/// <summary>
	/// A touch on an entity's right side means a wall on the goddess's left.
	/// </summary>
	private bool goddessLeftIsClear ()
	{
		foreach (Tuple<EntityView,TouchType> tuple in entityViewsHitByGoddess()) {
			if (tuple.Second == TouchType.right)
				return false;
		}
		return true;
	}
	
	private bool goddessRightIsClear ()
	{
		foreach (Tuple<EntityView,TouchType> tuple in entityViewsHitByGoddess()) {
			if (tuple.Second == TouchType.left)
				return false;
		}
		return true;
	}
	
	private void changeCurAreaCoorTo (Coor newCoor)
	{
		curAreaCoor = newCoor;
	}

	private bool containsMovableEntityView (AreaView av)
	{
		foreach (Tuple<AreaView,EntityView> tuple in movableEntitiesDict.Values) {
			if (tuple.First.coor == av.coor)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// The sprite shrinks to 95% for 0.08 s as press feedback before the effect runs; status is
	/// busy from here.
	/// </summary>
	private void activateEntityView(EntityView ev)
	{
		GoddessStatus.now = GoddessStatusEnum.busy;
		
		GameObject spObj = ev.SpriteObj;
		Vector3 sc = spObj.transform.localScale;
		spObj.transform.localScale = new Vector3 (sc.x * 0.95f, sc.y * 0.95f, 1);
		later.Run (0.08f, delegate() {
			spObj.transform.localScale = sc;
			activateEntityViewAfterScale(ev);
		});
	}
	/// <summary>
	/// Runs the first matching effect: end, gravity flip, resize, item slot, deposit slot,
	/// teleporter, otherwise a plain operate.
	/// </summary>
	private void activateEntityViewAfterScale(EntityView ev)
	{
		if (ev.isEnd()) {
			end (ev);
		} else if (ev.isGravity ()) {
			// isTeleporting holds for 0.1 s so gravity and running pause while the flip settles.
			GoddessStatus.isTeleporting = true;
			toggleGravity ();
			later.Run (0.1f, delegate() {
				GoddessStatus.isTeleporting = false;
			});
		} else if(ev.isExpander())
		{
			changeGoddessSizeTo(GoddessSizeEnum.large);
		}
		else if(ev.isShrinker())
		{
			changeGoddessSizeTo(GoddessSizeEnum.small);
		}
		else if(ev.isNormalizer())
		{
			changeGoddessSizeTo(GoddessSizeEnum.normal);
		}
		else if (ev.isSlot(false))//add corresponding item to bag, if the slot contains item
		{
			Item slotItem = ev.item ();
			if(slotItem != null)
			{
				Frame evFrame = frameOf(ev);
				Frame itemFrame = new Frame(evFrame.cx, evFrame.cy, evFrame.w * ev.itemScale, evFrame.h * ev.itemScale);
				
				if(getItemDelegate != null)
					getItemDelegate(slotItem, itemFrame);
				
				// isTeleporting blocks further actions while the item moves to the bag. If the bag
				// overflows, after 0.25 s the first item is sent out, and the slot is operated
				// again when that finishes.
				GoddessStatus.isTeleporting = true;
				operateEntityView (ev);

				if(Bag.isOverflow())
				{
					later.Run(0.25f, delegate() {
						if(sendFirstItemDelegate != null)
						{
							sendFirstItemDelegate(itemFrame, delegate() {
								GoddessStatus.isTeleporting = false;
								operateEntityView (ev);
							});
						}
					});
				}
				else
				{
					GoddessStatus.isTeleporting = false;
				}
			}
		}
		else if(ev.isSlot(true))
		{
			// Gives the first bag item to the slot; the slot operates only after the send
			// animation calls back.
			if(Bag.items.Count > 0)
			{
				Frame evFrame = frameOf(ev);
				Frame itemFrame = new Frame(evFrame.cx, evFrame.cy, evFrame.w * ev.itemScale, evFrame.h * ev.itemScale);
				if(sendFirstItemDelegate != null)
				{
					sendFirstItemDelegate(itemFrame, delegate() {
						operateEntityView (ev);
					});
				}
			}
		}
		else if(ev.teleporter() != null)
		{
			teleportFrom(ev, ev.teleporter());
		}
		else
			operateEntityView (ev);
	}
	
	/// <summary>
	/// Finds the first other teleporter in the active areas whose item has the same type and
	/// valueString, and moves there.
	/// </summary>
	private void teleportFrom(EntityView ev, Item item)
	{
		if (GoddessStatus.isTeleporting)
			return;
		
		foreach (Tuple<AreaView,EntityView> tuple in activeAreaViewsAndEntityViews()) {
			AreaView av = tuple.First;
			EntityView tev = tuple.Second;
			if(av.coor == ev.areaCoor && tev.coor == ev.coor)
				continue;
			Item teleporterItem = tev.teleporter();
			if(teleporterItem != null)
			{
				if(teleporterItem.type == item.type && teleporterItem.valueString == item.valueString)
				{
					teleportTo(tev);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Squashes the goddess to 1% width, moves her on top of the destination, restores the size,
	/// then after 0.1 s returns to stand and clears isTeleporting.
	/// </summary>
	private void teleportTo(EntityView ev)
	{
		if (GoddessStatus.isTeleporting)
			return;
		
		Sound.PlayShua ();
		
		GoddessStatus.now = GoddessStatusEnum.busy;
		GoddessStatus.isTeleporting = true;
		Frame evf = frameOf (ev);
		
		GoddessView gv = goddessView;
		float oldW = gv.W, oldH = gv.H;
		// A gap of 0.505 half heights keeps her just clear of the destination surface.
		float newY = Gravity.isNormal ? evf.cy + evf.h * 0.5f + gv.H * 0.505f : evf.cy - evf.h * 0.5f - gv.H * 0.505f;
		tween.ChangeViewSize (gv, oldW * 0.01f, oldH, 0.15f, delegate() {
			tween.MoveView (gv, evf.cx, newY, 0.3f, delegate() {
				Frame dstFrame = new Frame (gf.cx, gf.cy, oldW, oldH);
				tween.ChangeView (gv, dstFrame, 0.1f, 0.15f, delegate() {
					later.Run(0.1f, delegate() {
						GoddessStatus.now = GoddessStatusEnum.stand;
						GoddessStatus.isTeleporting = false;
					});
				});
			});
		});
	}
	
	/// <summary>
	/// Each puzzle is updated once even if several gears link to it; board gears are skipped. Every
	/// active entity in an updated puzzle is refreshed and, unless the puzzle gives an item or the
	/// entity only holds boards, highlighted.
	/// </summary>
	private void operateEntityView(EntityView ev)
	{
		ev.operate ();

		HashSet<string> puzzleIds = new HashSet<string> ();
		
		List<EntityView> evsToShowShot = new List<EntityView>();
		HashSet<string> coorsToShowShot = new HashSet<string>();
		
		foreach (Tuple<Puzzle, Gear> tuple in ev.puzzleAndGears()) {
			Puzzle puzzle = tuple.First;
			Gear operatedGear = tuple.Second;
			if(operatedGear.type == GearType.board)
				continue;
			if (puzzleIds.Contains (puzzle.Id))
				continue;
			puzzleIds.Add (puzzle.Id);
			puzzle.updatePuzzle ();

			foreach (Tuple<AreaView,EntityView> tuple2 in activeAreaViewsAndEntityViews()) {
				EntityView ev2 = tuple2.Second;
				if (ev2.containsPuzzle (puzzle.Id)) {
					ev2.update ();
					if (puzzle.function.Id != FunctionType.item &&
						ev2.isOnlyBoard(puzzle.Id) == false)
						ev2.highlight (true);
					
					
					// Entities with a device of the puzzle are collected once each, by
					// "areaCoor:entityCoor", for the snapshot; the delegate receives the array
					// even when it is empty.
					if(ev2.containsPuzzleDevice(puzzle.Id))
					{
						string key = ev2.areaCoor.String() + ":" + ev2.coor.String();
						if(coorsToShowShot.Contains(key) == false)
						{
							coorsToShowShot.Add(key);
							evsToShowShot.Add(ev2);
						}
					}
				}
			}
		}
		
		if (showSnapShotDelegate != null)
			showSnapShotDelegate (evsToShowShot.ToArray ());
	}

	/// <summary>
	/// With enough coins the level ends and the card delegate fires 0.5 s later; otherwise
	/// undoneDelegate is called and play continues.
	/// </summary>
	private void end(EntityView endEntityView)
	{
		if (GoddessStatus.now == GoddessStatusEnum.end)
			return;
		
		Frame evf = frameOf (endEntityView);
		
		if (Coin.now >= Coin.passLevelCoinAmount) {
			GoddessStatus.now = GoddessStatusEnum.end;

			endEntityView.highlight (false);
			
			later.Run (0.5f, delegate() {
				if(endWithCardDelegate != null)
					endWithCardDelegate(evf);
			});
		}
		else
		{
			if(undoneDelegate != null)
				undoneDelegate();
		}
	}
	
	/// <summary>
	/// Smallest area column and row, used to shift the layout so the minimum sits at the first
	/// slot.
	/// </summary>
	int minAreaCol = 0, minAreaRow = 0;
	
	/// <summary>
	/// Both start at 0, so positive coordinates leave them at 0; with areas from column 2 to 5,
	/// minAreaCol stays 0.
	/// </summary>
	private void computeMinAreaColAndRow (Dictionary<Coor, Area> areaDict)
	{
		foreach (Coor coor in areaDict.Keys) {
			if (coor.col < minAreaCol)
				minAreaCol = coor.col;
			if (coor.row < minAreaRow)
				minAreaRow = coor.row;
		}
	}
	
	bool initialFalled = false;
	/// <summary>
	/// Must follow config. eSize becomes the start slot's width and the goddess, two cells square,
	/// is placed standing on the slot.
	/// </summary>
	public void setInitialFrames ()
	{
		//Start Area and Start Slot
		foreach (Coor areaCoor in areaViewDict.Keys) {
			setAreaViewFrameOf (areaCoor);
		}
		
		GameObject startSlotViewObj = curAreaView ().startEntityObj ();
		if(startSlotViewObj != null)
		{
			Frame sf = frameOf(startSlotViewObj.GetComponent<EntityView>());
			eSize = sf.w;
			float gSize = eSize * 2;
			
			goddessView.ResetFrame(sf.cx, sf.cy + sf.h * 0.5f + gSize * 0.5f, gSize, gSize);
		}
	}
	/// <summary>
	/// Divides the view into a grid of equal area frames. With W 1000, 4 columns and minAreaCol 0,
	/// column 0 is 250 wide centered at -375; with H 800 and 2 rows, row 0 is centered at 200, so
	/// rows grow downward.
	/// </summary>
	private void setAreaViewFrameOf(Coor coor)
	{
		float areaWidth = W / Chapter.nAreaCol;
		float areaHeight = H / Chapter.nAreaRow;
		if (areaViewDict.ContainsKey (coor)) {
			AreaView av = areaViewDict [coor];
			float areaX = areaWidth * (coor.col - minAreaCol + 0.5f) - W * 0.5f;
			float areaY = H - areaHeight * (coor.row - minAreaRow + 0.5f) - H * 0.5f;

			av.gameObject.transform.localScale = Vector3.one;
			av.ResetFrame (areaX, areaY, areaWidth, areaHeight);
			
			float entityWidth = areaWidth / Size.areaSize;
			float entityHeight = areaHeight / Size.areaSize;
			foreach (Grid grid in av.grids) {
				Coor ec = grid.coor;
				
				// Grid offsets count rows from the bottom: with areaSize 10, row 9 has offset 0
				// and row 0 is shifted nine cell heights.
				float egX = entityWidth*ec.col;
				float egY = -entityHeight * (Size.areaSize - 1 - ec.row);
				
				string key = coor.String () + ":" + ec.String();
				if(gridViewDict.ContainsKey(key))
				{
					GridView gridView = gridViewDict[key];
					gridView.gameObject.transform.localScale = Vector3.one;
					gridView.ResetFrame (av.Frame.changedBy(egX, -egY));
				}
			}
		}
	}
	
	public override void ResetChildren ()
	{
		base.ResetChildren ();
	}
}
