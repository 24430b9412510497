/*
 * Builds and lays out the entity views of one area for the current round. init sets the parent and
 * the area coordinate, then creates a child EntityView for each entity whose rounds include
 * Round.now. It stores them by cell coordinate, records the movable ones and the grid infos, and
 * marks the area not clearable if any entity is. ResetChildren later places each stored view in
 * its cell of a square areaSize grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AreaView : View {

	public bool notClearable;
	public Coor coor = Coor.Zero();
	public Dictionary<Coor, GameObject> entityObjDict = new Dictionary<Coor, GameObject>();
	public Coor startCoor = Coor.Zero();
	public List<GameObject> movableEntityObjs = new List<GameObject>();
	public List<Grid> grids = new List<Grid>();

	/// <summary>
	/// Returns the object stored at startCoor, or null when no active entity was stored there.
	/// </summary>
	public GameObject startEntityObj() {
		if (entityObjDict.ContainsKey(startCoor)) {
			return entityObjDict[startCoor];
		}
		return null;
	}

	public override void Awake() {
		base.Awake();
	}

	public void init(View parent, Area area) {
		SetParent(parent);
		coor = area.coor;
		initEntityViewDict(area.entityDict);
	}

	private void initEntityViewDict(Dictionary<Coor, Entity> entityDict) {
		foreach (Coor coor in entityDict.Keys) {
			Entity entity = entityDict[coor];
			if (!entity.rounds.Contains(Round.now)) {
				continue;
			}
			GameObject entityObj = new GameObject();
			entityObj.name = "Entity" + coor.String();
			var entityView = entityObj.AddComponent<EntityView>();
			entityView.SetParent(this);
			entityView.init(entity, this.coor);
			if (entityView.notClearable) {
				notClearable = true;
			}
			if (entityView.movable()) {
				movableEntityObjs.Add(entityObj);
			}
			// An inactive coin is destroyed before it is stored, so it never reaches entityObjDict
			// or grids and is never laid out.
			if (entityView.isCoin() && !Coin.coinIsActive(this.coor, coor)) {
				UnityEngine.Object.Destroy(entityObj);
				continue;
			}
			entityObjDict[coor] = entityObj;
			if (entityView.gridInfo() != null) {
				grids.Add(new Grid(coor, entityView.gridInfo().Value));
			}
		}
	}

	public override void ResetChildren() {
		base.ResetChildren();
		float sw = this.W / Size.areaSize;
		float sh = this.H / Size.areaSize;
		foreach (Coor key in entityObjDict.Keys) {
			var entityObj = entityObjDict[key];
			// Gives the cell centre relative to the area centre, with rows counting down from the
			// top. E.g. W=H=100 and areaSize 5: sw=20, so cell row 0, col 0 gives cx=-40 and
			// cy=40.
			float cx = sw * (key.col + 0.5f) - this.W * 0.5f;
			float cy = this.H - sh * (key.row + 0.5f) - this.H * 0.5f;
			EntityView entityView = entityObj.GetComponent<EntityView>();
			// Each frame uses 95% of its cell, leaving a gap between neighbours. The board view is
			// placed after this because it reads the entity's new frame.
			entityView.ResetEntityFrame(cx, cy, sw * 0.95f, sh * 0.95f);
			entityView.ResetBoardView();
		}
	}

}
