/*
 * Runs a family of number puzzles, each chosen by Id. The constructor copies integer settings from
 * a dictionary into named Parameter fields, applies the baseX and negativeX options to x, and then
 * calls config(). For some Ids, config() derives hidden values, picks random puzzle data or
 * attaches Item objects. update() dispatches on the same Id to one routine that compares the
 * current Parameter values with that puzzle's answer, sets correct on Lock, Lock2, Lock3, Lock4 or
 * V, and rewrites the text, labels, images or paths of board and board2. The Parameter fields are
 * the only per-instance state the routines share, so a config routine and its update routine must
 * agree on which fields hold givens and which hold answers; static tables add the 4×4 magic square
 * and make-24 data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One instance holds one puzzle. Its behaviour is fixed by Id at construction, and its Parameter
/// fields act as inputs, hidden answers and, in some routines, computed outputs.
/// </summary>
public class Function {

	/// <summary>
	/// Compared against FunctionType constants in config() and update(). An Id that matches none of
	/// them makes both calls do nothing.
	/// </summary>
	public string Id = string.Empty;

	/// <summary>
	/// Fourteen general-purpose slots whose role depends on the puzzle. They are summands in
	/// updateSum, magic-square cells in updateMagicSquare, coefficients in the equation routines
	/// and terms in the progression routines.
	/// </summary>
	public Parameter a = new Parameter();
	public Parameter b = new Parameter();
	public Parameter c = new Parameter();
	public Parameter d = new Parameter();
	public Parameter e = new Parameter();
	public Parameter f = new Parameter();
	public Parameter g = new Parameter();
	public Parameter h = new Parameter();
	public Parameter i = new Parameter();
	public Parameter j = new Parameter();
	public Parameter k = new Parameter();
	public Parameter l = new Parameter();
	public Parameter m = new Parameter();
	public Parameter n = new Parameter();

	/// <summary>
	/// Used as unknowns checked against x0, y0 and z0 in the equation puzzles, as operator slots in
	/// the expression puzzles, and as plot inputs or outputs in the function and slope puzzles.
	/// </summary>
	public Parameter x = new Parameter();
	public Parameter y = new Parameter();
	public Parameter z = new Parameter();

	/// <summary>
	/// Hold the hidden solution of the equation puzzles. configOneOneEquation, configTwoOneEquation
	/// and configThreeOneEquation build the right-hand sides from them, and the update routines
	/// compare x, y and z against them.
	/// </summary>
	public Parameter x0 = new Parameter();
	public Parameter y0 = new Parameter();
	public Parameter z0 = new Parameter();

	/// <summary>
	/// Used as the second point in the delta and slope puzzles, as the negative root in
	/// updateEllipseEquation, and as the first term in configOrder2ArithmeticProgression.
	/// </summary>
	public Parameter x2 = new Parameter();
	public Parameter y2 = new Parameter();
	public Parameter z2 = new Parameter();

	/// <summary>
	/// Answer slots for the area and volume puzzles. They also carry the Item built by the
	/// generator, door and teleporter config routines, which the matching update routine later
	/// reads or changes.
	/// </summary>
	public Parameter S = new Parameter();
	public Parameter V = new Parameter();

	/// <summary>
	/// Each lock's correct flag reports whether one particular answer holds right now. Puzzles with
	/// several solutions give each solution its own lock, for example one lock per root in
	/// updateOneFourEquation.
	/// </summary>
	public Parameter Lock = new Parameter();
	public Parameter Lock2 = new Parameter();
	public Parameter Lock3 = new Parameter();
	public Parameter Lock4 = new Parameter();
	/// <summary>
	/// The board member of each of these receives text, labels, imageIds and paths. board2 is
	/// written only by the function-plot and two-equation routines.
	/// </summary>
	public Parameter board = new Parameter();
	public Parameter board2 = new Parameter();
	/// <summary>
	/// Read only in the constructor, after the dictionary loop, to adjust x. A value of zero or
	/// below leaves x untouched.
	/// </summary>
	public Parameter baseX = new Parameter();
	public Parameter negativeX = new Parameter();

	/// <summary>
	/// Skips config() entirely, so no derived values, random data or Items get set up for this
	/// instance.
	/// </summary>
	public Function() { }
	/// <summary>
	/// Order matters: every dictionary value is stored first, then the x options are applied, then
	/// config() runs. config() therefore sees the final dictionary values and can overwrite x.Base,
	/// as configQuadratic and configCubic do.
	/// </summary>
	public Function(string Id, Dictionary<string, int> paramDict) {
		this.Id = Id;
		// params
		foreach(string k in paramDict.Keys) {
			// param falls back to a for any key it does not know, so an unrecognised key silently
			// overwrites a.num. If that key comes after "a" in the dictionary's enumeration, the
			// real a value is lost.
			param(k).num = paramDict[k];
		}
		// Any positive baseX becomes x.Base, and any positive negativeX clears x.isPositive. Both
		// options are read from Parameters that the loop above has just filled.
		if(baseX.num > 0) x.Base = baseX.num;
		if(negativeX.num > 0) x.isPositive = false;
		// config
		config();
	}

	/// <summary>
	/// Maps a dictionary key to its field. The lock keys are lowercase ("lock", "lock2", and so on)
	/// while the fields are capitalised; matching is case-sensitive, so "Lock" would fall through
	/// to a.
	/// </summary>
	public Parameter param(string pId) {
		switch(pId) {
			case "a":
			return this.a;
			case "b":
			return this.b;
			case "c":
			return this.c;
			case "d":
			return this.d;
			case "e":
			return this.e;
			case "f":
			return this.f;
			case "g":
			return this.g;
			case "h":
			return this.h;
			case "i":
			return this.i;
			case "j":
			return this.j;
			case "k":
			return this.k;
			case "l":
			return this.l;
			case "m":
			return this.m;
			case "n":
			return this.n;
			case "x":
			return this.x;
			case "y":
			return this.y;
			case "z":
			return this.z;
			case "x0":
			return this.x0;
			case "y0":
			return this.y0;
			case "z0":
			return this.z0;
			case "x2":
			return this.x2;
			case "y2":
			return this.y2;
			case "z2":
			return this.z2;
			case "S":
			return this.S;
			case "V":
			return this.V;
			case "lock":
			return this.Lock;
			case "lock2":
			return this.Lock2;
			case "lock3":
			return this.Lock3;
			case "lock4":
			return this.Lock4;
			case "board":
			return this.board;
			case "board2":
			return this.board2;
			case "baseX":
			return this.baseX;
			case "negativeX":
			return this.negativeX;
		}
		// The fallback for unmatched keys; the constructor relies on this never returning null.
		return this.a;
	}

	/// <summary>
	/// Runs once, from the constructor. Most Ids need no setup and pass every test here.
	/// integrationLinear and integrationQuadratic share configIntegration. The door Ids, item and
	/// the teleporter Ids get their Items or their area only here, because update() has no branch
	/// for the door Ids or item.
	/// </summary>
	void config() {
		if (this.Id == FunctionType.fractionSum) {
			configFractionSum();
		}
		if(this.Id == FunctionType.decimalSquare) {
			configDecimalSquare();
		}
		// 表格
		if(this.Id == FunctionType.magicSquare) {
			configMagicSquare();
		}
		if(this.Id == FunctionType.magicSquare4) {
			configMagicSquare4();
		}
		if(this.Id == FunctionType.expression) {
			configExpression();
		}
		if(this.Id == FunctionType.expression24) {
			configExpression24();
		}
		if(this.Id == FunctionType.quadratic) {
			configQuadratic();
		}
		if(this.Id == FunctionType.cubic) {
			configCubic();
		}
		if(this.Id == FunctionType.reciprocal) {
			configReciprocal();
		}
		if(this.Id == FunctionType.squareGenerator) {
			configSquareGenerator();
		}
		if (this.Id == FunctionType.triangleGenerator) {
			configTriangleGenerator();
		}
		if (this.Id == FunctionType.rectangleGenerator) {
			configRectangleGenerator();
		}
		if (this.Id == FunctionType.trapezoidGenerator) {
			configTrapezoidGenerator();
		}
		if (this.Id == FunctionType.circleGenerator) {
			configCircleGenerator();
		}
		if (this.Id == FunctionType.ellipseGenerator) {
			configEllipseGenerator();
		}
		if(this.Id == FunctionType.squareDoor) {
			configSquareDoor();
		}
		if (this.Id == FunctionType.triangleDoor) {
			configTriangleDoor();
		}
		if (this.Id == FunctionType.rectangleDoor) {
			configRectangleDoor();
		}
		if (this.Id == FunctionType.trapezoidDoor) {
			configTrapezoidDoor();
		}
		if (this.Id == FunctionType.circleDoor) {
			configCircleDoor();
		}
		if (this.Id == FunctionType.ellipseDoor) {
			configEllipseDoor();
		}
		if(this.Id == FunctionType.oneOneEquation) {
			configOneOneEquation();
		}
		if(this.Id == FunctionType.oneTwoEquation) {
			configOneTwoEquation();
		}
		if(this.Id == FunctionType.twoOneEquation) {
			configTwoOneEquation();
		}
		if (this.Id == FunctionType.threeOneEquation) {
			configThreeOneEquation();
		}
		if (this.Id == FunctionType.arithmeticProgression) {
			configArithmeticProgression();
		}
		if (this.Id == FunctionType.geometricProgression) {
			configGeometricProgression();
		}
		if (this.Id == FunctionType.arithmeticGeometricProgression) {
			configArithmeticGeometricProgression();
		}
		if (this.Id == FunctionType.squareProgression) {
			configSquareProgression();
		}
		if (this.Id == FunctionType.cubicProgression) {
			configCubicProgression();
		}
		if (this.Id == FunctionType.order2ArithmeticProgression) {
			configOrder2ArithmeticProgression();
		}
		if(this.Id == FunctionType.item) {
			configItem();
		}
		if(this.Id == FunctionType.cubeTeleporter) {
			configCubeTeleporter();
		}
		if(this.Id == FunctionType.pyramidTeleporter) {
			configPyramidTeleporter();
		}
		if(this.Id == FunctionType.cuboidTeleporter) {
			configCuboidTeleporter();
		}
		if(this.Id == FunctionType.cylinderTeleporter) {
			configCylinderTeleporter();
		}
		if(this.Id == FunctionType.coneTeleporter) {
			configConeTeleporter();
		}
		if(this.Id == FunctionType.sphereTeleporter) {
			configSphereTeleporter();
		}
		if(this.Id == FunctionType.zugengK) {
			configZugengK();
		}
		if(this.Id == FunctionType.derivedQuadratic) {
			configDerivedQuadratic();
		}
		if(this.Id == FunctionType.derivedCubic) {
			configDerivedCubic();
		}
		if(this.Id == FunctionType.integrationLinear) {
			configIntegration();
		}
		if(this.Id == FunctionType.integrationLinearDoor) {
			configIntegrationLinearDoor();
		}
		if(this.Id == FunctionType.integrationQuadratic) {
			configIntegration();
		}
		if(this.Id == FunctionType.integrationQuadraticDoor) {
			configIntegrationQuadraticDoor();
		}
	}

	/// <summary>
	/// Recomputes the puzzle from the current Parameter values on each call. Some routines also
	/// write back into Parameters, such as y in the plot routines, h to m in
	/// updateOrder2ArithmeticProgression, a and b in updateStair, and a, b and c in
	/// updateIntegrationQuadratic. A caller that reads those fields sees the values from the last
	/// update.
	/// </summary>
	public void update() {
		if (this.Id == FunctionType.sum) {
			updateSum();
		}
		if (this.Id == FunctionType.difference) {
			updateDifference();
		}
		if (this.Id == FunctionType.product) {
			updateProduct();
		}
		if (this.Id == FunctionType.quotint) {
			updateQuotint();
		}
		if(this.Id == FunctionType.missing8) {
			updateMissing8();
		}
		if (this.Id == FunctionType.product25) {
			updateProduct25();
		}
		if (this.Id == FunctionType.product125) {
			updateProduct125();
		}
		if (this.Id == FunctionType.fractionSum) {
			updateFractionSum();
		}
		if (this.Id == FunctionType.decimalSum) {
			updateDecimalSum();
		}
		if (this.Id == FunctionType.decimalProduct) {
			updateDecimalProduct();
		}
		if(this.Id == FunctionType.decimalSquare) {
			updateDecimalSquare();
		}
		if(this.Id == FunctionType.percentage) {
			updatePercentage();
		}
		if(this.Id == FunctionType.magicSquare) {
			updateMagicSquare();
		}
		if(this.Id == FunctionType.magicSquare4) {
			updateMagicSquare4();
		}
		if(this.Id == FunctionType.expression) {
			updateExpression();
		}
		if(this.Id == FunctionType.expression24) {
			updateExpression24();
		}
		if(this.Id == FunctionType.linear) {
			updateLinear();
		}
		if(this.Id == FunctionType.absoluteValue) {
			updateAbsoluteValue();
		}
		if(this.Id == FunctionType.quadratic) {
			updateQuadratic();
		}
		if(this.Id == FunctionType.cubic) {
			updateCubic();
		}
		if(this.Id == FunctionType.reciprocal) {
			updateReciprocal();
		}
		if(this.Id == FunctionType.ustc) {
			updateUstc();
		}
		if(this.Id == FunctionType.square) {
			updateSquare();
		}
		if (this.Id == FunctionType.rectangle) {
			updateRectangle();
		}
		if (this.Id == FunctionType.parallelogram) {
			updateParallelogram();
		}
		if (this.Id == FunctionType.triangle) {
			updateTriangle();
		}
		if (this.Id == FunctionType.rhombus) {
			updateRhombus();
		}
		if (this.Id == FunctionType.trapezoid) {
			updateTrapezoid();
		}
		if (this.Id == FunctionType.circle) {
			updateCircle();
		}
		if (this.Id == FunctionType.ellipse) {
			updateEllipse();
		}
		if (this.Id == FunctionType.compoundA) {
			updateCompoundA();
		}
		if (this.Id == FunctionType.compoundB) {
			updateCompoundB();
		}
		if (this.Id == FunctionType.compoundC) {
			updateCompoundC();
		}
		if (this.Id == FunctionType.compoundD) {
			updateCompoundD();
		}
		if(this.Id == FunctionType.squareGenerator) {
			updateSquareGenerator();
		}
		if (this.Id == FunctionType.triangleGenerator) {
			updateTriangleGenerator();
		}
		if (this.Id == FunctionType.rectangleGenerator) {
			updateRectangleGenerator();
		}
		if (this.Id == FunctionType.trapezoidGenerator) {
			updateTrapezoidGenerator();
		}
		if (this.Id == FunctionType.circleGenerator) {
			updateCircleGenerator();
		}
		if (this.Id == FunctionType.ellipseGenerator) {
			updateEllipseGenerator();
		}
		if(this.Id == FunctionType.gougu) {
			updateGougu();
		}
		if(this.Id == FunctionType.ellipseEquation) {
			updateEllipseEquation();
		}
		if(this.Id == FunctionType.pi) {
			updatePi();
		}
		if(this.Id == FunctionType.oneOneEquation) {
			updateOneOneEquation();
		}
		if(this.Id == FunctionType.oneTwoEquation) {
			updateOneTwoEquation();
		}
		if(this.Id == FunctionType.oneThreeEquation) {
			updateOneThreeEquation();
		}
		if(this.Id == FunctionType.oneThreeEquationB) {
			updateOneThreeEquationB();
		}
		if(this.Id == FunctionType.oneFourEquation) {
			updateOneFourEquation();
		}
		if(this.Id == FunctionType.oneFourEquationB) {
			updateOneFourEquationB();
		}
		if(this.Id == FunctionType.twoOneEquation) {
			updateTwoOneEquation();
		}
		if(this.Id == FunctionType.twoTwoEquation) {
			updateTwoTwoEquation();
		}
		if(this.Id == FunctionType.twoTwoEquationB) {
			updateTwoTwoEquationB();
		}
		if(this.Id == FunctionType.twoTwoEquationC) {
			updateTwoTwoEquationC();
		}
		if (this.Id == FunctionType.threeOneEquation) {
			updateThreeOneEquation();
		}
		if (this.Id == FunctionType.arithmeticProgression) {
			updateArithmeticProgression();
		}
		if (this.Id == FunctionType.arithmeticProgressionB) {
			updateArithmeticProgressionB();
		}
		if (this.Id == FunctionType.geometricProgression) {
			updateGeometricProgression();
		}
		if (this.Id == FunctionType.geometricProgressionB) {
			updateGeometricProgressionB();
		}
		if (this.Id == FunctionType.arithmeticGeometricProgression) {
			updateArithmeticGeometricProgression();
		}
		if (this.Id == FunctionType.squareProgression) {
			updateSquareProgression();
		}
		if (this.Id == FunctionType.cubicProgression) {
			updateCubicProgression();
		}
		if (this.Id == FunctionType.order2ArithmeticProgression) {
			updateOrder2ArithmeticProgression();
		}
		if (this.Id == FunctionType.fibonacci) {
			updateFibonacci();
		}
		if (this.Id == FunctionType.polynomialProgression) {
			updatePolynomialProgression();
		}
		if (this.Id == FunctionType.yanghui) {
			updateYanghui();
		}
		if(this.Id == FunctionType.cube) {
			updateCube();
		}
		if(this.Id == FunctionType.cubeTeleporter) {
			updateCubeTeleporter();
		}
		if(this.Id == FunctionType.pyramid) {
			updatePyramid();
		}
		if(this.Id == FunctionType.pyramidTeleporter) {
			updatePyramidTeleporter();
		}
		if(this.Id == FunctionType.cuboid) {
			updateCuboid();
		}
		if(this.Id == FunctionType.cuboidTeleporter) {
			updateCuboidTeleporter();
		}
		if(this.Id == FunctionType.cylinder) {
			updateCylinder();
		}
		if(this.Id == FunctionType.cylinderTeleporter) {
			updateCylinderTeleporter();
		}
		if(this.Id == FunctionType.cone) {
			updateCone();
		}
		if(this.Id == FunctionType.coneTeleporter) {
			updateConeTeleporter();
		}
		if(this.Id == FunctionType.sphere) {
			updateSphere();
		}
		if(this.Id == FunctionType.sphereTeleporter) {
			updateSphereTeleporter();
		}
		if(this.Id == FunctionType.zugengA) {
			updateZugengA();
		}
		if(this.Id == FunctionType.zugengB) {
			updateZugengB();
		}
		if(this.Id == FunctionType.zugengC) {
			updateZugengC();
		}
		if(this.Id == FunctionType.zugengD) {
			updateZugengD();
		}
		if(this.Id == FunctionType.zugengE) {
			updateZugengE();
		}
		if(this.Id == FunctionType.zugengF) {
			updateZugengF();
		}
		if(this.Id == FunctionType.zugengG) {
			updateZugengG();
		}
		if(this.Id == FunctionType.zugengH) {
			updateZugengH();
		}
		if(this.Id == FunctionType.zugengI) {
			updateZugengI();
		}
		if(this.Id == FunctionType.zugengJ) {
			updateZugengJ();
		}
		if(this.Id == FunctionType.zugengK) {
			updateZugengK();
		}
		if (this.Id == FunctionType.tan) {
			updateTan();
		}
		if(this.Id == FunctionType.linearDeltaX) {
			updateLinearDeltaX();
		}
		if(this.Id == FunctionType.linearDeltaY) {
			updateLinearDeltaY();
		}
		if(this.Id == FunctionType.linearDeltaXY) {
			updateLinearDeltaXY();
		}
		if(this.Id == FunctionType.linearSlope) {
			updateLinearSlope();
		}
		if(this.Id == FunctionType.segmentalSlope) {
			updateSegmentalSlope();
		}
		if(this.Id == FunctionType.arcSlope) {
			updateArcSlope();
		}
		if(this.Id == FunctionType.limitA) {
			updateLimitA();
		}
		if(this.Id == FunctionType.limitB) {
			updateLimitB();
		}
		if(this.Id == FunctionType.limitC) {
			updateLimitC();
		}
		if(this.Id == FunctionType.limitD) {
			updateLimitD();
		}
		if(this.Id == FunctionType.limitE) {
			updateLimitE();
		}
		if(this.Id == FunctionType.limitF) {
			updateLimitF();
		}
		if(this.Id == FunctionType.quadraticSlope) {
			updateQuadraticSlope();
		}
		if(this.Id == FunctionType.cubicSlope) {
			updateCubicSlope();
		}
		if(this.Id == FunctionType.linearSlopeB) {
			updateLinearSlopeB();
		}
		if(this.Id == FunctionType.cubicSlopeB) {
			updateCubicSlopeB();
		}
		if(this.Id == FunctionType.constantSlope) {
			updateConstantSlope();
		}
		if(this.Id == FunctionType.derivedQuadraticLock) {
			updateDerivedQuadraticLock();
		}
		if(this.Id == FunctionType.derivedQuadraticLockB) {
			updateDerivedQuadraticLockB();
		}
		if(this.Id == FunctionType.derivedQuadratic) {
			updateDerivedQuadratic();
		}
		if(this.Id == FunctionType.derivedCubicLock) {
			updateDerivedCubicLock();
		}
		if(this.Id == FunctionType.derivedCubic) {
			updateDerivedCubic();
		}
		if(this.Id == FunctionType.integrationLinear) {
			updateIntegrationLinear();
		}
		if(this.Id == FunctionType.stair) {
			updateStair();
		}
		if(this.Id == FunctionType.stairLimit) {
			updateStairLimit();
		}
		if(this.Id == FunctionType.stairTriangle) {
			updateStairTriangle();
		}
		if(this.Id == FunctionType.stairB) {
			updateStairB();
		}
		if(this.Id == FunctionType.stairC) {
			updateStairC();
		}
		if(this.Id == FunctionType.stairD) {
			updateStairD();
		}
		if(this.Id == FunctionType.stairE) {
			updateStairE();
		}
		if(this.Id == FunctionType.stairF) {
			updateStairF();
		}
		if(this.Id == FunctionType.stairG) {
			updateStairG();
		}
		if(this.Id == FunctionType.squareSum) {
			updateSquareSum();
		}
		if(this.Id == FunctionType.squareSumB) {
			updateSquareSumB();
		}
		if(this.Id == FunctionType.squareSumC) {
			updateSquareSumC();
		}
		if(this.Id == FunctionType.squareSumD) {
			updateSquareSumD();
		}
		if(this.Id == FunctionType.squareSumE) {
			updateSquareSumE();
		}
		if(this.Id == FunctionType.quadraticStair) {
			updateQuadraticStair();
		}
		if(this.Id == FunctionType.quadraticStairB) {
			updateQuadraticStairB();
		}
		if(this.Id == FunctionType.quadraticStairC) {
			updateQuadraticStairC();
		}
		if(this.Id == FunctionType.quadraticStairD) {
			updateQuadraticStairD();
		}
		if(this.Id == FunctionType.original) {
			updateOriginal();
		}
		if(this.Id == FunctionType.originalB) {
			updateOriginalB();
		}
		if(this.Id == FunctionType.originalC) {
			updateOriginalC();
		}
		if(this.Id == FunctionType.integrationArea) {
			updateIntegrationArea();
		}
		if(this.Id == FunctionType.integrationAreaB) {
			updateIntegrationAreaB();
		}
		if(this.Id == FunctionType.integrationAreaC) {
			updateIntegrationAreaC();
		}
		if(this.Id == FunctionType.integrationQuadratic) {
			updateIntegrationQuadratic();
		}
	}

	/// <summary>
	/// Lock opens only when the equation a + b = c holds exactly. The board echoes all three values
	/// whether or not it holds.
	/// </summary>
	void updateSum() {
		Lock.correct = this.a.num + this.b.num == this.c.num;
		this.board.board.text = ExpandInt.s(this.a.num) + " + " + ExpandInt.s(this.b.num) + " = " + ExpandInt.s(this.c.num);
	}
	void updateDifference() {
		Lock.correct = this.a.num - this.b.num == this.c.num;
		this.board.board.text = ExpandInt.s(this.a.num) + " - " + ExpandInt.s(this.b.num) + " = " + ExpandInt.s(this.c.num);
	}
	/// <summary>
	/// Integer product check; large factors would overflow int before the comparison is made.
	/// </summary>
	void updateProduct() {
		Lock.correct = this.a.num * this.b.num == this.c.num;
		this.board.board.text = ExpandInt.s(this.a.num) + " × " + ExpandInt.s(this.b.num) + " = " + ExpandInt.s(this.c.num);
	}
	/// <summary>
	/// Shows the dividend as a·b so the division is always exact, and Lock opens when c equals a.
	/// Example: a = 6, b = 4 shows 24 ÷ 4 = c, which is correct at c = 6.
	/// </summary>
	void updateQuotint() {
		Lock.correct = this.a.num == this.c.num;
		this.board.board.text = ExpandInt.s(this.a.num * this.b.num) + " ÷ " + ExpandInt.s(this.b.num) + " = " + ExpandInt.s(this.c.num);
	}
	/// <summary>
	/// Shows 12345679 × 9a and nine copies of b. Since 12345679 × 9 = 111111111, the product is the
	/// digit a repeated nine times. Example: a = 4 shows 12345679 × 36, and Lock opens at b = 4.
	/// </summary>
	void updateMissing8() {
		Lock.correct = this.a.num == this.b.num;
		this.board.board.text = "12345679 × " + ExpandInt.s(this.a.num * 9) + "\n= " + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num) + ExpandInt.s(this.b.num);
	}
	/// <summary>
	/// 0.25 × 4a equals a, so b must equal a. Example: a = 3 shows 0.25 × 12 = b, correct at b = 3.
	/// </summary>
	void updateProduct25() {
		Lock.correct = this.a.num == this.b.num;
		this.board.board.text = "0.25 × " + ExpandInt.s(this.a.num * 4) + " = " + ExpandInt.s(this.b.num);
	}
	/// <summary>
	/// 0.125 × 8a equals a, so the check is b == a. Example: a = 5 shows 0.125 × 40.
	/// </summary>
	void updateProduct125() {
		Lock.correct = this.a.num == this.b.num;
		this.board.board.text = "0.125 × " + ExpandInt.s(this.a.num * 8) + " = " + ExpandInt.s(this.b.num);
	}

	/// <summary>
	/// x selects the table: 1 gives unit fractions with small denominators, 2 gives unit fractions
	/// with larger ones, and anything else gives non-unit numerators. Each row is read as a/b +
	/// c/d, and one row is copied into a, b, c and d.
	/// </summary>
	void configFractionSum() {
		int[][] configs = { };
		if(x.num == 1) {
			configs = new int[][] {
				new int[] { 1, 2, 1, 5 },
				new int[] { 1, 2, 1, 7 },
				new int[] { 1, 3, 1, 4 },
				new int[] { 1, 3, 1, 5 },
				new int[] { 1, 4, 1, 5 },
			};
		} else if(x.num == 2) {
			configs = new int[][] {
				new int[] { 1, 2, 1, 9 },
				new int[] { 1, 3, 1, 7 },
				new int[] { 1, 3, 1, 8 },
				new int[] { 1, 4, 1, 7 },
				new int[] { 1, 4, 1, 9 },
				new int[] { 1, 5, 1, 6 },
				new int[] { 1, 5, 1, 7 },
				new int[] { 1, 5, 1, 8 },
				new int[] { 1, 5, 1, 9 },
				new int[] { 1, 6, 1, 7 },
				new int[] { 1, 7, 1, 8 },
				new int[] { 1, 7, 1, 9 },
				new int[] { 1, 8, 1, 9 },
			};
		} else {
			configs = new int[][] {
				new int[] { 1, 2, 3, 5 },
				new int[] { 1, 2, 3, 7 },
				new int[] { 1, 2, 4, 7 },
				new int[] { 1, 2, 5, 7 },
				new int[] { 1, 3, 3, 4 },
				new int[] { 2, 3, 3, 4 },
				new int[] { 1, 3, 3, 5 },
				new int[] { 1, 3, 3, 5 },
				new int[] { 2, 3, 1, 5 },
				new int[] { 2, 3, 2, 5 },
				new int[] { 2, 3, 3, 5 },
				new int[] { 2, 3, 4, 5 },
				new int[] { 1, 4, 2, 5 },
				new int[] { 1, 4, 3, 5 },
				new int[] { 1, 4, 4, 5 },
				new int[] { 3, 4, 1, 5 },
				new int[] { 3, 4, 2, 5 },
				new int[] { 3, 4, 3, 5 },
				new int[] { 3, 4, 4, 5 },
			};
		}
		// The upper bound of the integer Random.Range is exclusive, so every row, and only
		// existing rows, can be picked.
		int i = UnityEngine.Random.Range(0, configs.Length);
		var config = configs[i];
		this.a.num = config[0];
		this.b.num = config[1];
		this.c.num = config[2];
		this.d.num = config[3];
	}
	void updateFractionSum() {
		// Checks a/b + c/d = e/f by cross-multiplying (ad + bc)/(bd) = e/f, so unreduced answers
		// pass too. Example: 1/2 + 1/3 with e = 5, f = 6 gives 2·3·5 = 30 and 6·(3 + 2) = 30. The
		// e ≠ 0 term stops 0/0 from passing.
		Lock.correct = this.b.num * this.d.num * this.e.num == this.f.num * (this.a.num * this.d.num + this.b.num * this.c.num) && this.e.num != 0;
		this.board.board.text = ExpandInt.s(this.a.num) + "/" + ExpandInt.s(this.b.num) + " + " + ExpandInt.s(this.c.num) + "/" + ExpandInt.s(this.d.num) + " = " + ExpandInt.s(this.e.num) + "/" + ExpandInt.s(this.f.num);
	}
	void updateDecimalSum() {
		// Treats each pair as a number of tenths, with a, c and e as whole parts and b, d and f as
		// tenths digits. Example: 1.5 + 2.7 = 4.2 becomes 15 + 27 = 42. A tenths digit of 10 or
		// more would still balance the equation.
		Lock.correct = this.a.num * 10 + this.b.num + this.c.num * 10 + this.d.num == this.e.num * 10 + this.f.num;
		this.board.board.text = ExpandInt.s(this.a.num) + "." + ExpandInt.s(this.b.num) + " + " + ExpandInt.s(this.c.num) + "." + ExpandInt.s(this.d.num) + " = " + ExpandInt.s(this.e.num) + "." + ExpandInt.s(this.f.num);
	}
	void updateDecimalProduct() {
		// (a.b) × c = d.e, compared in tenths. Example: 1.5 × 3 = 4.5 becomes 15 × 3 = 45.
		Lock.correct = (this.a.num * 10 + this.b.num) * this.c.num == this.d.num * 10 + this.e.num;
		this.board.board.text = ExpandInt.s(this.a.num) + "." + ExpandInt.s(this.b.num) + " × " + ExpandInt.s(this.c.num) + " = " + ExpandInt.s(this.d.num) + "." + ExpandInt.s(this.e.num);
	}
	/// <summary>
	/// Squares a.b in tenths and splits the result, in hundredths, into its three digits in x, y
	/// and z. Example: a = 1, b = 2 gives 12² = 144, so x = 1, y = 4, z = 4, which reads as 1.44. A
	/// square of 1000 or more leaves x above 9.
	/// </summary>
	void configDecimalSquare() {
		int nn = this.a.num * 10 + this.b.num;
		int m = nn * nn;
		this.x.num = m / 100;
		this.y.num = (m - 100 * this.x.num) / 10;
		this.z.num = m - 100 * this.x.num - 10 * this.y.num;
	}
	void updateDecimalSquare() {
		// Expects the same three digits that configDecimalSquare put in x, y and z, but compares
		// them against c, d and e. The right side is displayed as c.de.
		Lock.correct = (this.a.num * 10 + this.b.num) * (this.a.num * 10 + this.b.num) == this.c.num * 100 + this.d.num * 10 + this.e.num;
		this.board.board.text = ExpandInt.s(this.a.num) + "." + ExpandInt.s(this.b.num) + " × " + ExpandInt.s(this.a.num) + "." + ExpandInt.s(this.b.num) + " = " + ExpandInt.s(this.c.num) + "." + ExpandInt.s(this.d.num) + ExpandInt.s(this.e.num);
	}
	void updatePercentage() {
		// Shows "a0 × b0% = c". Since a·10 × b·10/100 = a·b, Lock checks c against a·b. Example: a
		// = 2, b = 3 shows 20 × 30% = c, correct at 6.
		Lock.correct = this.a.num * this.b.num == this.c.num;
		this.board.board.text = ExpandInt.s(this.a.num) + "0 × " + ExpandInt.s(this.b.num) + "0% = " + ExpandInt.s(this.c.num);
	}
	/// <summary>
	/// Builds a 3×3 magic square with 5 in the centre e. b and h, and d and f, are opposite edges
	/// summing to 10, and each corner is the mean of the two edges that do not touch it. Example: b
	/// = 1, h = 9, d = 3, f = 7 gives a = 8, c = 6, g = 4, i = 2, which is 8 1 6 / 3 5 7 / 4 9 2,
	/// every line summing to 15.
	/// </summary>
	void configMagicSquare() {
		this.e.num = 5;
		int[] list = { 1, 3, 7, 9 };
		int i = UnityEngine.Random.Range(0, 4);
		this.b.num = list[i];
		this.h.num = 10 - this.b.num;
		// b and h take one pair of {1, 3, 7, 9} and d and f take the other pair, so the four edge
		// values are always 1, 3, 7 and 9 in some arrangement.
		int[] list2 = (this.b.num == 1 || this.b.num == 9) ? new int[] { 3, 7 } : new int[] { 1, 9 };
		i = UnityEngine.Random.Range(0, 2);
		this.d.num = list2[i];
		this.f.num = 10 - this.d.num;

		// Every edge sum used here is even, because it adds two odd digits, so the division by 2
		// never truncates.
		this.a.num = (this.h.num + this.f.num) / 2;
		// a b c
		// d e f
		// g h i
		this.c.num = (this.h.num + this.d.num) / 2;
		this.g.num = (this.b.num + this.f.num) / 2;
		this.i.num = (this.b.num + this.d.num) / 2;

		// x, y and z receive the three top-row values in random order: an element is drawn and
		// removed, then another, and the last one left goes to z.
		var candi = new List<int> { this.a.num, this.b.num, this.c.num };
		i = UnityEngine.Random.Range(0, 3);
		this.x.num = candi[i];
		candi.RemoveAt(i);
		i = UnityEngine.Random.Range(0, 2);
		this.y.num = candi[i];
		candi.RemoveAt(i);
		this.z.num = candi[0];
	}
	/// <summary>
	/// The first row's sum is the target, and the other two rows and all three columns must match
	/// it. Diagonals are not checked, so a grid that is only semi-magic still opens Lock.
	/// </summary>
	void updateMagicSquare() {
		Lock.correct = false;
		int sum = this.a.num + this.b.num + this.c.num;
		if (this.d.num + this.e.num + this.f.num == sum && this.g.num + this.h.num + this.i.num == sum &&
			this.a.num + this.d.num + this.g.num == sum && this.b.num + this.e.num + this.h.num == sum && this.c.num + this.f.num + this.i.num == sum) {
			Lock.correct = true;
		}
		this.board.board.text = ExpandInt.s(this.a.num) + " " + ExpandInt.s(this.b.num) + " " + ExpandInt.s(this.c.num) + "\n" + ExpandInt.s(this.d.num) + " " + ExpandInt.s(this.e.num) + " " + ExpandInt.s(this.f.num) + "\n" + ExpandInt.s(this.g.num) + " " + ExpandInt.s(this.h.num) + " " + ExpandInt.s(this.i.num);
	}

	/// <summary>
	/// Each row is a 4×4 square stored row-major, so indices 4 to 7 are the second row.
	/// </summary>
	static int[][] magicSquare4Candidates = {
		new int[] { 16, 2, 3, 13, 5, 11, 10, 8, 9, 7, 6, 12, 4, 14, 15 ,1 },
		new int[] { 1, 14, 15, 4, 8, 11, 10, 5, 12, 7, 6, 9, 13, 2, 3 ,16 },
		new int[] { 1, 14, 7, 12, 8, 11, 2, 13, 10, 5, 16, 3, 15, 4, 9 ,6 },
		new int[] { 1, 14, 11, 8, 12, 7, 2, 13, 6, 9, 16, 3, 15, 4, 5 ,10 },
	};
	/// <summary>
	/// Static, so every Function shares it. configMagicSquare4 reads the second row from it and
	/// updateMagicSquare4 compares against it, so both see the same square only while this field is
	/// not replaced between those calls. It starts as the first candidate.
	/// </summary>
	static int[] magicSquare4Candidate = magicSquare4Candidates[0];
	/// <summary>
	/// Picks a candidate, then applies a random quarter turn, a random left-right mirror and a
	/// random top-bottom flip, each with a one-in-two chance. All three moves keep rows, columns
	/// and diagonals summing to the same total.
	/// </summary>
	static void randomizeMagicSquare4() {
		int i = UnityEngine.Random.Range(0, Function.magicSquare4Candidates.Length);
		Function.magicSquare4Candidate = Function.magicSquare4Candidates[i];
		// rotate
		if(UnityEngine.Random.Range(0, 2) == 0) {
			int[] c = Function.magicSquare4Candidate;
			// Row r of the new square is old column r read from bottom to top, which is a
			// clockwise quarter turn.
			Function.magicSquare4Candidate = new int[] { c[12], c[8], c[4], c[0], c[13], c[9], c[5], c[1], c[14], c[10], c[6], c[2], c[15], c[11], c[7], c[3] };
		}
		// mirror
		if(UnityEngine.Random.Range(0, 2) == 0) {
			int[] c = Function.magicSquare4Candidate;
			// Reverses the order within each row.
			Function.magicSquare4Candidate = new int[] { c[3], c[2], c[1], c[0], c[7], c[6], c[5], c[4], c[11], c[10], c[9], c[8], c[15], c[14], c[13], c[12] };
		}
		// flip
		if(UnityEngine.Random.Range(0, 2) == 0) {
			int[] c = Function.magicSquare4Candidate;
			// Reverses the order of the rows while keeping each row intact.
			Function.magicSquare4Candidate = new int[] { c[12], c[13], c[14], c[15], c[8], c[9], c[10], c[11], c[4], c[5], c[6], c[7], c[0], c[1], c[2], c[3] };
		}
	}
	/// <summary>
	/// Copies the second row of the current candidate into a, b, c and d, and the same values into
	/// x, y, z and i. The board's other twelve cells come straight from the candidate in
	/// updateMagicSquare4.
	/// </summary>
	void configMagicSquare4() {
		a.num = magicSquare4Candidate[4];
		b.num = magicSquare4Candidate[5];
		c.num = magicSquare4Candidate[6];
		d.num = magicSquare4Candidate[7];
		x.num = a.num;
		y.num = b.num;
		z.num = c.num;
		i.num = d.num;
	}
	/// <summary>
	/// For the current candidate, compares the first-row sum against the other three rows, all four
	/// columns and both diagonals. It logs "false" for each mismatch and then "check finished".
	/// </summary>
	static void checkMagicSquare4() {
		// check
		for(int t = 0; t <= 1000; t ++) {
			int[] r = Function.magicSquare4Candidate;
			// row
			int value = r[0] + r[1] + r[2] + r[3];
			if(value != r[4] + r[5] + r[6] + r[7]) {
				Debug.Log("false");
			}
			if(value != r[8] + r[9] + r[10] + r[11]) {
				Debug.Log("false");
			}
			if(value != r[12] + r[13] + r[14] + r[15]) {
				Debug.Log("false");
			}
			// column
			if(value != r[0] + r[4] + r[8] + r[12]) {
				Debug.Log("false");
			}
			if(value != r[1] + r[5] + r[9] + r[13]) {
				Debug.Log("false");
			}
			if(value != r[2] + r[6] + r[10] + r[14]) {
				Debug.Log("false");
			}
			if(value != r[3] + r[7] + r[11] + r[15]) {
				Debug.Log("false");
			}
			// diagonal
			if(value != r[0] + r[5] + r[10] + r[15]) {
				Debug.Log("false");
			}
			if(value != r[3] + r[6] + r[9] + r[12]) {
				Debug.Log("false");
			}
		}
		Debug.Log("check finished");
	}
	/// <summary>
	/// Lock opens only on an exact match with the stored second row, not on any row that sums
	/// correctly.
	/// </summary>
	void updateMagicSquare4() {
		Lock.correct = false;
		// check
		int[] r = magicSquare4Candidate;
		if (a.num == r[4] && b.num == r[5] && c.num == r[6] && d.num == r[7]) {
			Lock.correct = true;
		}
		// specified + configured list
		int[] list = { r[0], r[1], r[2], r[3], a.num, b.num, c.num, d.num, r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15] };
		// handle the leading space
		var list2 = new List<string>();
		// Single-digit values get a leading space so that one- and two-digit numbers occupy the
		// same width in the text grid.
		foreach(int v in list) {
			list2.Add((v < 10 ? " " : string.Empty) + ExpandInt.s(v));
		}
		// and construct a str
		var str = string.Empty;
		for(int i = 0; i < list2.Count; i ++) {
			string item = list2[i];
			// A newline follows every fourth value except the sixteenth, which gets a trailing
			// space instead.
			string post = (i + 1) % 4 == 0 && i != 15 ? "\n" : " ";
			str += item + post;
		}
		board.board.text = str;
	}

	/// <summary>
	/// a is the operand count and is clamped to the range 2 to 5. The expression is always b
	/// repeated a times, joined by a − 1 operators.
	/// </summary>
	void configExpression() {
		if(a.num < 2) a.num = 2;
		if(a.num > 5) a.num = 5;
		// Marks the four operator slots that updateExpression places between the copies of b,
		// whatever their earlier num values were.
		var ops = new Parameter[] { x, y, z, i };
		// set all to sum-diff-prod-quot
		foreach(Parameter op in ops) {
			op.isOperator = true;
		}
		var exp = new List<Parameter>();
		// Draws random operators until the expression has a value and at least one operator is not
		// a sum. A null value means a non-exact division, a division by zero or a negative result.
		// Example: a = 3 with b × b − b and b = 4 gives c = 12.
		while(true) {
			exp.Add(b);
			var nextAllSum = true;
			// j runs from 0 to a − 2, which adds a − 1 operator and operand pairs after the first
			// b.
			for(int j = 0; j <= a.num - 2; j ++) {
				var op = new Parameter { isOperator = true };
				op.randomizeOperator();
				exp.Add(op);
				exp.Add(b);
				if(!op.isSum) {
					nextAllSum = false;
				}
			}
			var v = computeExpression(exp.ToArray());
			// v ?? 0 only unwraps the value, because v has just been checked to be non-null.
			if(v != null && !nextAllSum) {
				c.num = v ?? 0;
				break;
			} else {
				exp.Clear();
			}
		}
	}
	/// <summary>
	/// Rebuilds the same shape as configExpression, using the player-set operator slots x, y, z and
	/// i in that order. For a = 3 only x and y are used. A null result becomes −1, which cannot
	/// equal a non-negative c.
	/// </summary>
	void updateExpression() {
		var ops = new Parameter[] { x, y, z, i };
		var exp = new List<Parameter>();
		exp.Add(b);
		for(int j = 0; j <= a.num - 2; j ++) {
			exp.Add(ops[j]);
			exp.Add(b);
		}
		Lock.correct = (computeExpression(exp.ToArray()) ?? -1) == c.num;
		board.board.text = string.Empty;
		// At a = 5 the expression is padded with blank lines before and after.
		if(a.num == 5) board.board.text += " \n\n";
		foreach(Parameter p in exp) {
			board.board.text += p.isOperator ? p.operatorSymbol : ExpandInt.s(p.num);
		}
		board.board.text += " = " + ExpandInt.s(c.num);
		if(a.num == 5) board.board.text += " \n\n";
	}

	/// <summary>
	/// Each row is four digits, used in the given order with three operators and no parentheses.
	/// </summary>
	static int[][] expression24Candidates = {
		new int[] { 1, 2, 3, 4 },
		new int[] { 5, 5, 3, 8 },
		new int[] { 7, 4, 6, 7 },
		new int[] { 2, 3, 5, 7 },
		new int[] { 5, 8, 2, 8 },
		new int[] { 4, 2, 4, 4 },
		new int[] { 4, 9, 2, 6 },
		new int[] { 2, 2, 2, 3 },
		new int[] { 1, 4, 8, 9 },
		new int[] { 6, 2, 8, 1 },
		new int[] { 8, 2, 7, 4 },
		new int[] { 5, 5, 5, 5 },
		new int[] { 4, 4, 4, 4 },
		new int[] { 1, 2, 5, 5 },
		new int[] { 6, 8, 2, 1 },
		new int[] { 3, 9, 1, 2 },
		new int[] { 1, 2, 9, 6 },
		new int[] { 7, 7, 5, 5 },
		new int[] { 2, 7, 4, 6 },
		new int[] { 1, 4, 5, 3 },
		new int[] { 8, 2, 8, 8 },
		new int[] { 3, 3, 3, 3 },
		new int[] { 3, 3, 3, 5 },
		new int[] { 3, 4, 7, 7 },
		new int[] { 3, 7, 5, 8 },
		new int[] { 4, 5, 5, 5 },
		new int[] { 8, 9, 6, 8 },
		new int[] { 6, 7, 9, 9 },
		new int[] { 3, 3, 6, 9 },
	};
	/// <summary>
	/// For each candidate, tries every operator combination, where each operator Parameter has num
	/// 0 to 3, giving 4 × 4 × 4 = 64 expressions in the fixed digit order. It logs the candidates
	/// for which none of them evaluates to 24.
	/// </summary>
	static void checkExpression24() {
		foreach(int[] list in Function.expression24Candidates) {
			var allInvalidate = true;
			var P0 = new Parameter { num = list[0] };
			var P2 = new Parameter { num = list[1] };
			var P4 = new Parameter { num = list[2] };
			var P8 = new Parameter { num = list[3] };
			for(int j = 0; j <= 3; j ++) {
				var j0 = new Parameter { isOperator = true, num = j };
				for(int j2 = 0; j2 <= 3; j2 ++) {
					var j2op = new Parameter { isOperator = true, num = j2 };
					for(int j4 = 0; j4 <= 3; j4 ++) {
						var j4op = new Parameter { isOperator = true, num = j4 };
						var exp = new Parameter[] {
							P0, j0, P2, j2op, P4, j4op, P8
						};
						var v = computeExpression(exp);
						if(v != null && (v ?? 0) == 24) {
							allInvalidate = false;
						}
					}
				}
			}
			if(allInvalidate) {
				Debug.Log("Invalidate Candidate: " + list.ToString());
			}
		}
		Debug.Log("Check finished!");
	}
	/// <summary>
	/// Copies one random row into a, b, c and d in order, and marks x, y and z as operators for the
	/// player to set.
	/// </summary>
	void configExpression24() {
		int i = UnityEngine.Random.Range(0, Function.expression24Candidates.Length);
		int[] list = Function.expression24Candidates[i];
		a.num = list[0];
		b.num = list[1];
		c.num = list[2];
		d.num = list[3];
		// set all to sum-diff-prod
		var ops = new Parameter[] { x, y, z };
		foreach(Parameter op in ops) {
			op.isOperator = true;
		}

	}
	/// <summary>
	/// Evaluates a x b y c z d with the usual operator precedence from computeExpression. Lock
	/// opens when the result is exactly 24, and a null result becomes −1.
	/// </summary>
	void updateExpression24() {
		var exp = new Parameter[] {
			a, x, b, y, c, z, d
		};
		Lock.correct = (computeExpression(exp) ?? -1) == 24;
		board.board.text = string.Empty;
		foreach(Parameter p in exp) {
			board.board.text += p.isOperator ? p.operatorSymbol : ExpandInt.s(p.num);
		}
		board.board.text += " = 24";
	}

	/// <summary>
	/// Evaluates an alternating operand and operator sequence with two stacks. An incoming operator
	/// waits in pending until every stacked operator of equal or higher priority has been applied,
	/// so equal priorities evaluate from left to right. Example: 8 − 3 − 2 reduces 8 − 3 to 5
	/// before the second minus is pushed, giving 3. It returns null for division by zero, a
	/// division with a remainder, or a negative final value.
	/// </summary>
	static int? computeExpression(Parameter[] exp) {
		var operands = new List<Parameter>();
		var operators = new List<Parameter>();
		var rest = new List<Parameter>(exp);
		Parameter pending = null;
		// Runs until the input is used up and every stacked operator has been applied; one operand
		// then remains.
		while(rest.Count > 0 || operators.Count > 0) {
			bool reduce = false;
			if(pending != null) {
				var topOperatorPriority = operators.Count > 0 ? operators[operators.Count - 1].priority : -1;
				// Using ≤ rather than < is what makes operators of the same priority group to the
				// left.
				if(pending.priority <= topOperatorPriority) {
					reduce = true;
				} else {
					operators.Add(pending);
					pending = null;
				}
			} else if(rest.Count > 0) {
				var p = rest[0];
				rest.RemoveAt(0);
				if(p.isOperator) {
					pending = p;
				} else {
					operands.Add(p);
				}
			} else {
				// Input exhausted: fold the remaining stacked operators from the top down.
				reduce = true;
			}
			if(reduce) {
				var op = operators[operators.Count - 1];
				operators.RemoveAt(operators.Count - 1);
				var right = operands[operands.Count - 1];
				operands.RemoveAt(operands.Count - 1);
				var left = operands[operands.Count - 1];
				operands.RemoveAt(operands.Count - 1);
				// Each reduction makes a new Parameter, so the operands passed in, such as the
				// shared b in configExpression, are never modified.
				var result = new Parameter();
				if(op.isSum) {
					result.num = left.num + right.num;
				}
				if(op.isDiff) {
					result.num = left.num - right.num;
				}
				if(op.isProd) {
					result.num = left.num * right.num;
				}
				if(op.isQuot) {
					if(right.num == 0) {
						return null;
					} else {
						// Only exact quotients are accepted, for example 8 ÷ 4 but not 7 ÷ 2. This
						// keeps every intermediate value an integer.
						if(left.num % right.num != 0) {
							return null;
						}
						result.num = left.num / right.num;
					}
				}
				operands.Add(result);
			}
		}
		var value = operands[0].num;
		// Only the final value has to be non-negative; intermediate results such as 2 − 5 in 2 − 5
		// + 9 are allowed.
		return value >= 0 ? value : (int?)null;
	}

	/// <summary>
	/// Computes y from x and shows it on board, while board2 shows the player's guess f for the
	/// same x. Lock opens when f equals a·x + b. Example: a = 2, b = −3, x = 4 gives y = 5.
	/// </summary>
	void updateLinear() {
		// (x, y) & (f, ?)
		this.y.num = this.a.num * this.x.num + this.b.num;
		// final check
		Lock.correct = this.y.num == this.f.num;
		// compose
		var positiveSig = this.a.num >= 0 ? string.Empty : "-";
		// A coefficient of ±1 is written as just "x" or "-x".
		var kStr = Mathf.Abs(this.a.num) == 1 ? string.Empty : ExpandInt.s(Mathf.Abs(this.a.num));
		// A zero b is omitted, and a negative b is written with " - " and its absolute value.
		// Example: a = −1, b = −3 gives "y = -x - 3".
		var bStr = this.b.num == 0 ? string.Empty : (this.b.num > 0) ? " + " + ExpandInt.s(this.b.num) : " - " + ExpandInt.s(-this.b.num);
		this.board.board.text = "y = " + positiveSig + kStr + "x" + bStr + "\n x = " + ExpandInt.s(this.x.num) + ", y = " + ExpandInt.s(this.y.num);
		this.board2.board.text = "f(x) = " + positiveSig + kStr + "x" + bStr + "\n f(" + ExpandInt.s(this.x.num) + ") = " + ExpandInt.s(this.f.num);
	}
	/// <summary>
	/// Display only; no lock is set for this Id.
	/// </summary>
	void updateAbsoluteValue() {
		var x = this.x.num;
		this.y.num = Mathf.Abs(x);
		this.board.board.text = "y = |x|\n x = " + x.ToString() + ", y = " + this.y.num.ToString();
	}
	/// <summary>
	/// Overrides any x.Base that baseX set in the constructor, because config() runs afterwards.
	/// </summary>
	void configQuadratic() {
		// 不要太大了
		x.Base = 4;
	}
	/// <summary>
	/// y = a·x² + b. Lock opens when f equals y. Example: a = 2, b = 1, x = 3 gives y = 19.
	/// </summary>
	void updateQuadratic() {
		var x = this.x.num;
		var a = this.a.num;
		var b = this.b.num;
		this.y.num = a * x * x + b;
		// final check
		Lock.correct = this.y.num == this.f.num;
		// compose
		var positiveSig = a >= 0 ? string.Empty : "-";
		var kStr = Mathf.Abs(a) == 1 ? string.Empty : ExpandInt.s(Mathf.Abs(a));
		var bStr = b == 0 ? string.Empty : (b > 0) ? " + " + ExpandInt.s(b) : " - " + ExpandInt.s(-b);
		this.board.board.text = "y = " + positiveSig + kStr + "x²" + bStr + "\n x = " + ExpandInt.s(x) + ", y = " + ExpandInt.s(this.y.num);
		this.board2.board.text = "f(x) = " + positiveSig + kStr + "x²" + bStr + "\n f(" + ExpandInt.s(x) + ") = " + ExpandInt.s(this.f.num);
	}
	void configCubic() {
		// 不要太大了
		x.Base = 3;
	}
	/// <summary>
	/// y = a·x³ with no constant term. Example: a = −1, x = 2 gives y = −8.
	/// </summary>
	void updateCubic() {
		var x = this.x.num;
		var a = this.a.num;
		this.y.num = a * x * x * x;
		// final check
		Lock.correct = this.y.num == this.f.num;
		// compose
		var positiveSig = a >= 0 ? string.Empty : "-";
		var kStr = Mathf.Abs(a) == 1 ? string.Empty : ExpandInt.s(Mathf.Abs(a));
		this.board.board.text = "y = " + positiveSig + kStr + "x³" + "\n x = " + ExpandInt.s(x) + ", y = " + ExpandInt.s(this.y.num);
		this.board2.board.text = "f(x) = " + positiveSig + kStr + "x³" + "\nf(" + ExpandInt.s(x) + ") = " + ExpandInt.s(this.f.num);
	}
	void configReciprocal() {
		x.Base = 4;
	}
	/// <summary>
	/// Integer division truncates toward zero. Example: a = 7, x = 2 gives y = 3, and a = −7 gives
	/// −3. At x = 0, y is set to 999, and the board shows ∞ with a's sign instead of a number.
	/// </summary>
	void updateReciprocal() {
		var x = this.x.num;
		var a = this.a.num;
		if(x != 0) {
			this.y.num = a / x;
		} else {
			this.y.num = 999;
		}
		var positiveSig = a >= 0 ? string.Empty : "-";
		var infty = x == 0 ? positiveSig + "∞" : ExpandInt.s(this.y.num);
		this.board.board.text = "y = " + positiveSig + ExpandInt.s(Mathf.Abs(a)) + "/x\n x = " + ExpandInt.s(x) + ", y = " + infty;
	}
	/// <summary>
	/// board2 shows f at x², and Lock opens when f = 10·x. Example: x = 3 shows f(9) and expects
	/// 30.
	/// </summary>
	void updateUstc() {
		Lock.correct = this.x.num * 10 == this.f.num;
		this.board2.board.text = "f(x) = 10√x\nf(" + ExpandInt.s(this.x.num * this.x.num) + ") = " + ExpandInt.s(this.f.num);
	}
	/// <summary>
	/// Lock opens when S equals a². The label texts show the side a on two edges and the area
	/// formula beside the image.
	/// </summary>
	void updateSquare() {
		var a = this.a.num;
		Lock.correct = a * a == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(140, 65, 80, 20, "S = " + ExpandInt.s(a) + "²"),
			Tuple.NewFS(140, 45, 80, 20, " = " + ExpandInt.s(this.S.num)),
			Tuple.NewFS(75, 55, 30, 20, "S"),
			Tuple.NewFS(38, 56, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(75, 18, 30, 20, ExpandInt.s(a)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleSquare"
		};
	}
	/// <summary>
	/// Lock opens when S equals a·b.
	/// </summary>
	void updateRectangle() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a * b == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(152, 65, 80, 20, "S = " + ExpandInt.s(a) + " × " + ExpandInt.s(b)),
			Tuple.NewFS(152, 45, 80, 20, " = " + ExpandInt.s(this.S.num)),
			Tuple.NewFS(70, 55, 30, 20, "S"),
			Tuple.NewFS(18, 56, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(70, 18, 30, 20, ExpandInt.s(b)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleRectangle"
		};
	}
	void updateParallelogram() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a * b == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(152, 65, 80, 20, "S = " + ExpandInt.s(a) + " × " + ExpandInt.s(b)),
			Tuple.NewFS(152, 45, 80, 20, " = " + ExpandInt.s(this.S.num)),
			Tuple.NewFS(75, 55, 30, 20, "S"),
			Tuple.NewFS(18, 56, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(70, 23, 30, 20, ExpandInt.s(b)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleParallelogram"
		};
	}
	/// <summary>
	/// The picture labels the base as 2a and the height as b, so the area 2a·b/2 equals a·b, which
	/// is what Lock checks. Example: a = 3, b = 4 shows 6×4/2, correct at S = 12.
	/// </summary>
	void updateTriangle() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a * b == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(137, 65, 120, 20, "S = " + ExpandInt.s(2 * a) + "×" + ExpandInt.s(b) + "/2"),
			Tuple.NewFS(152, 45, 80, 20, " = " + ExpandInt.s(this.S.num)),
			Tuple.NewFS(65, 50, 30, 20, "S"),
			Tuple.NewFS(18, 56, 30, 20, ExpandInt.s(b)),
			Tuple.NewFS(70, 23, 30, 20, ExpandInt.s(2 * a)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleTriangle"
		};
	}
	/// <summary>
	/// Same scheme as updateTriangle: the diagonals are shown as 2a and b, so the area is a·b.
	/// </summary>
	void updateRhombus() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a * b == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(152, 65, 80, 20, "S = " + ExpandInt.s(2 * a) + "×" + ExpandInt.s(b) + "/2"),
			Tuple.NewFS(152, 45, 80, 20, " = " + ExpandInt.s(this.S.num)),
			Tuple.NewFS(75, 60, 30, 20, "S"),
			Tuple.NewFS(18, 60, 30, 20, ExpandInt.s(2 * a)),
			Tuple.NewFS(75, 23, 30, 20, ExpandInt.s(b)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleRhombus"
		};
	}
	/// <summary>
	/// The height is shown as 2c, so (a + b)·2c/2 reduces to (a + b)·c. Example: a = 2, b = 4, c =
	/// 3 expects S = 18.
	/// </summary>
	void updateTrapezoid() {
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		Lock.correct = (a + b) * c == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(138, 60, 120, 20, "S = (" + ExpandInt.s(a) + "+" + ExpandInt.s(b) + ")×" + ExpandInt.s(2 * c) + "÷2"),
			Tuple.NewFS(138, 40, 80, 20, " = " + ExpandInt.s(this.S.num)),
			Tuple.NewFS(65, 50, 30, 20, "S"),
			Tuple.NewFS(65, 77, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(65, 23, 30, 20, ExpandInt.s(b)),
			Tuple.NewFS(15, 50, 30, 20, ExpandInt.s(2 * c)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleTrapezoid"
		};
	}
	/// <summary>
	/// S is the coefficient of π, so Lock checks S against a² and the board appends π.
	/// </summary>
	void updateCircle() {
		var a = this.a.num;
		Lock.correct = a * a == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(70, 50, 30, 20, "S"),
			Tuple.NewFS(20, 35, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(150, 60, 100, 20, "S = " + ExpandInt.s(a) + "² × π"),
			Tuple.NewFS(150, 40, 100, 20, " = " + ExpandInt.s(this.S.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCircle"
		};
	}
	/// <summary>
	/// S is the coefficient of π, checked against a·b.
	/// </summary>
	void updateEllipse() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a * b == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(70, 55, 30, 20, "S"),
			Tuple.NewFS(20, 46, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(56, 17, 30, 20, ExpandInt.s(b)),
			Tuple.NewFS(145, 60, 100, 20, "S = " + ExpandInt.s(a) + " × " + ExpandInt.s(b) + " × " + "π"),
			Tuple.NewFS(145, 40, 100, 20, " = " + ExpandInt.s(this.S.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleEllipse"
		};
	}
	/// <summary>
	/// Lock opens when S equals 6·a; a is printed on six edges of the picture.
	/// </summary>
	void updateCompoundA() {
		var a = this.a.num;
		Lock.correct = a * 6 == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(65, 40, 30, 20, "S"),
			Tuple.NewFS(50, 83, 30, 16, ExpandInt.s(a)),
			Tuple.NewFS(70, 63, 30, 16, ExpandInt.s(a)),
			Tuple.NewFS(90, 43, 30, 16, ExpandInt.s(a)),
			Tuple.NewFS(56, 66, 30, 16, ExpandInt.s(a)),
			Tuple.NewFS(76, 46, 30, 16, ExpandInt.s(a)),
			Tuple.NewFS(96, 26, 30, 16, ExpandInt.s(a)),
			Tuple.NewFS(135, 50, 100, 20, "S = " + ExpandInt.s(this.S.num)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCompoundA"
		};
	}
	/// <summary>
	/// Integer arithmetic: a²·3/4 truncates. Example: a = 4 expects 12, and a = 3 expects 27/4 = 6.
	/// </summary>
	void updateCompoundB() {
		var a = this.a.num;
		Lock.correct = a * a * 3 / 4 == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(50, 60, 30, 20, "S"),
			Tuple.NewFS(75, 40, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(135, 50, 100, 20, "S = " + this.S.factorStr + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCompoundB"
		};
	}
	/// <summary>
	/// Lock opens when S equals a² + b².
	/// </summary>
	void updateCompoundC() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a * a + b * b == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(60, 45, 30, 20, "S"),
			Tuple.NewFS(47, 85, 30, 20, ExpandInt.s(b)),
			Tuple.NewFS(77, 85, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(135, 50, 100, 20, "S = " + ExpandInt.s(this.S.num)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCompoundC"
		};
	}
	/// <summary>
	/// Lock checks S against a², while the board shows the area as 4a² minus S times π.
	/// </summary>
	void updateCompoundD() {
		var a = this.a.num;
		Lock.correct = a * a == this.S.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(60, 50, 30, 20, "S"),
			Tuple.NewFS(50, 80, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(140, 50, 100, 20, "S = " + ExpandInt.s(4 * a * a) + " - " + this.S.factorStr + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCompoundD"
		};
	}
	/// <summary>
	/// Creates the generator's Item once. updateSquareGenerator keeps its side in sync with a.
	/// </summary>
	void configSquareGenerator() {
		var i = new Item();
		i.type = ItemType.shapeSquare;
		i.a = this.a.num;
		this.S.item = i;
	}
	/// <summary>
	/// When x is 1, the routine returns at once: the Item is not synced and the board keeps its
	/// previous content.
	/// </summary>
	void updateSquareGenerator() {
		if (x.num == 1) return;
		if(this.S.item != null) {
			var i = this.S.item;
			// Only an Item that still has the shape type set by config is updated, so an S.item of
			// another type is left unchanged.
			if(i.type == ItemType.shapeSquare) {
				i.a = this.a.num;
			}
		}
		var a = this.a.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(100, 55, 30, 20, ExpandInt.s(a * a)),
			Tuple.NewFS(63, 56, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(100, 18, 30, 20, ExpandInt.s(a)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleSquareGenerator"
		};
	}
	void configTriangleGenerator() {
		var i = new Item();
		i.type = ItemType.shapeTriangle;
		i.a = this.a.num;
		i.b = this.b.num;
		this.S.item = i;
	}
	void updateTriangleGenerator() {
		if (x.num == 1) return;
		if(this.S.item != null) {
			var i = this.S.item;
			if(i.type == ItemType.shapeTriangle) {
				i.a = this.a.num;
				i.b = this.b.num;
			}
		}
		var a = this.a.num;
		var b = this.b.num;
		// The base is shown as 2a and the height as b, so the area label a·b matches the formula
		// 2a·b/2.
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(90, 50, 30, 20, ExpandInt.s(a * b)),
			Tuple.NewFS(43, 56, 30, 20, ExpandInt.s(b)),
			Tuple.NewFS(95, 23, 30, 20, ExpandInt.s(2 * a))
		};
		this.board.board.imageIds = new string[] {
			"puzzleTriangleGenerator"
		};
	}
	void configRectangleGenerator() {
		var i = new Item();
		i.type = ItemType.shapeRectangle;
		i.a = this.a.num;
		i.b = this.b.num;
		this.S.item = i;
	}
	void updateRectangleGenerator() {
		if (x.num == 1) return;
		if(this.S.item != null) {
			var i = this.S.item;
			if(i.type == ItemType.shapeRectangle) {
				i.a = this.a.num;
				i.b = this.b.num;
			}
		}
		var a = this.a.num;
		var b = this.b.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(100, 55, 30, 20, ExpandInt.s(a * b)),
			Tuple.NewFS(63, 56, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(100, 23, 30, 20, ExpandInt.s(b))
		};
		this.board.board.imageIds = new string[] {
			"puzzleRectangleGenerator"
		};
	}
	void configTrapezoidGenerator() {
		var i = new Item();
		i.type = ItemType.shapeTrapezoid;
		i.a = this.a.num;
		i.b = this.b.num;
		i.c = this.c.num;
		this.S.item = i;
	}
	void updateTrapezoidGenerator() {
		if (x.num == 1) return;
		if(this.S.item != null) {
			var i = this.S.item;
			if(i.type == ItemType.shapeTrapezoid) {
				i.a = this.a.num;
				i.b = this.b.num;
				i.c = this.c.num;
			}
		}
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		// The height is shown as 2c, so the area label (a + b)·c is the trapezoid area.
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(100, 50, 30, 20, ExpandInt.s((a + b) * c)),
			Tuple.NewFS(100, 77, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(100, 23, 30, 20, ExpandInt.s(b)),
			Tuple.NewFS(45, 50, 30, 20, ExpandInt.s(2 * c)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleTrapezoidGenerator"
		};
	}
	void configCircleGenerator() {
		var i = new Item();
		i.type = ItemType.shapeCircle;
		i.a = this.a.num;
		this.S.item = i;
	}
	void updateCircleGenerator() {
		if (x.num == 1) return;
		if(this.S.item != null) {
			var i = this.S.item;
			if(i.type == ItemType.shapeCircle) {
				i.a = this.a.num;
			}
		}
		var a = this.a.num;
		// A unit coefficient is dropped, so a = 1 shows just "π".
		var Spi = a * a == 1 ? string.Empty : ExpandInt.s(a * a);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(100, 50, 30, 20, Spi + "π"),
			Tuple.NewFS(50, 35, 30, 20, ExpandInt.s(a)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCircleGenerator"
		};
	}
	void configEllipseGenerator() {
		var i = new Item();
		i.type = ItemType.shapeEllipse;
		i.a = this.a.num;
		i.b = this.b.num;
		this.S.item = i;
	}
	void updateEllipseGenerator() {
		if (x.num == 1) return;
		if(this.S.item != null) {
			var i = this.S.item;
			if(i.type == ItemType.shapeEllipse) {
				i.a = this.a.num;
				i.b = this.b.num;
			}
		}
		var a = this.a.num;
		var b = this.b.num;
		var Spi = a * b == 1 ? string.Empty : ExpandInt.s(a * b);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(100, 55, 30, 20, Spi + "π"),
			Tuple.NewFS(40, 44, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(80, 12, 30, 20, ExpandInt.s(b)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleEllipseGenerator"
		};
	}
	/// <summary>
	/// The door configs build the same shaped Items as the generators. update() has no door branch,
	/// so these Items keep their construction-time sizes.
	/// </summary>
	void configSquareDoor() {
		var i = new Item();
		i.type = ItemType.shapeSquare;
		i.a = this.a.num;
		this.S.item = i;
	}
	void configTriangleDoor() {
		var i = new Item();
		i.type = ItemType.shapeTriangle;
		i.a = this.a.num;
		i.b = this.b.num;
		this.S.item = i;
	}
	void configRectangleDoor() {
		var i = new Item();
		i.type = ItemType.shapeRectangle;
		i.a = this.a.num;
		i.b = this.b.num;
		this.S.item = i;
	}
	void configTrapezoidDoor() {
		var i = new Item();
		i.type = ItemType.shapeTrapezoid;
		i.a = this.a.num;
		i.b = this.b.num;
		i.c = this.c.num;
		this.S.item = i;
	}
	void configCircleDoor() {
		var i = new Item();
		i.type = ItemType.shapeCircle;
		i.a = this.a.num;
		this.S.item = i;
	}
	void configEllipseDoor() {
		var i = new Item();
		i.type = ItemType.shapeEllipse;
		i.a = this.a.num;
		i.b = this.b.num;
		this.S.item = i;
	}
	/// <summary>
	/// Lock opens for any Pythagorean triple with c nonzero, so 3, 4, 5 passes and the all-zero
	/// case does not.
	/// </summary>
	void updateGougu() {
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		Lock.correct = a * a + b * b == c * c && c != 0;
		// compose
		var gougu = ExpandInt.s(a) + "² + " + ExpandInt.s(b) + "² = " + ExpandInt.s(c) + "²";
		// When all three values are zero, the equation line is replaced with dashes.
		if(a == b && a == 0 && a == c) {
			gougu = "------";
		}
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(138, 65, 120, 20, gougu),
			Tuple.NewFS(75, 65, 30, 20, ExpandInt.s(c)),
			Tuple.NewFS(18, 56, 30, 20, ExpandInt.s(a)),
			Tuple.NewFS(68, 18, 30, 20, ExpandInt.s(b)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleGougu"
		};
	}
	/// <summary>
	/// Solves a(x + d)² + b·y² = c for y at the chosen x. A negative y² gives 0 for both roots;
	/// otherwise y is the truncated square root and y2 its negative. Example: a = 1, b = 1, c = 25,
	/// d = 0, x = 3 gives y = 4 and y2 = −4.
	/// </summary>
	void updateEllipseEquation() {
		var x = 1f * this.x.num;
		var d = this.d.num;
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		var calc = 1f * (c - a * (x + d) * (x + d)) / b;
		if(calc < 0) {
			this.y.num = this.y2.num = 0;
		} else {
			// The cast truncates, so a y² that is not a perfect square, such as 10, gives y = 3.
			var fit = (int)Mathf.Sqrt(calc);
			this.y.num = fit;
			this.y2.num = - fit;
		}
		// compose
		var a1Sig = a >= 0 ? string.Empty : "-";
		var a1Str = Mathf.Abs(a) == 1 ? string.Empty : ExpandInt.s(Mathf.Abs(a));
		var b1Sig = b >= 0 ? " + " : " - ";
		var b1Str = Mathf.Abs(b) == 1 ? string.Empty : ExpandInt.s(Mathf.Abs(b));
		// A zero shift is shown as plain x, otherwise as (x ...) using d's operator text.
		var d1Str = d == 0 ? "x" : "(x " + this.d.operatorStr + ")";
		this.board.board.text = a1Sig + a1Str + d1Str + "²" + b1Sig + b1Str + "y² = " + ExpandInt.s(c) + "\n x = " + ExpandInt.s((int)x) + "\ny₁ = " + ExpandInt.s(this.y.num) + ", y₂ = " + ExpandInt.s(this.y2.num);
	}
	/// <summary>
	/// Fixed answer: Lock opens only for the digits 3, 1 and 4.
	/// </summary>
	void updatePi() {
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		Lock.correct = a == 3 && b == 1 && c == 4;
		this.board.board.text = "π = " + ExpandInt.s(a) + "." + ExpandInt.s(b) + ExpandInt.s(c) + "15926…";
	}
	/// <summary>
	/// Zero coefficients become 1 so that the equation a·x + b = c always has exactly the hidden
	/// root x0.
	/// </summary>
	void configOneOneEquation() {
		if(this.a.num == 0) this.a.num = 1;
		if(this.b.num == 0) this.b.num = 1;
		this.c.num = this.a.num * this.x0.num + this.b.num;
	}
	/// <summary>
	/// Lock opens when x equals the hidden root x0.
	/// </summary>
	void updateOneOneEquation() {
		Lock.correct = this.x.num == this.x0.num;
		this.board.board.text = this.a.factorStr + "x " + this.b.operatorStr + " = " + this.c.num + "\nx = " + this.x.num;
	}
	/// <summary>
	/// An S of 1 moves x0 to −b, which makes both roots of a(x + b)² = c coincide.
	/// </summary>
	void configOneTwoEquation() {
		if (this.a.num == 0) this.a.num = 1;
		if(this.S.num == 1) {
			// override the b so that x = -b too
			this.x0.num = -this.b.num;
		}
		// c = a(x0 + b)². Example: a = 1, b = 2, x0 = 1 gives c = 9.
		this.c.num = this.a.num * (this.x0.num + this.b.num) * (this.x0.num + this.b.num);
	}
	void updateOneTwoEquation() {
		Lock.correct = false;
		Lock2.correct = false;
		// The two roots are x0 and its mirror image about −b, which is −x0 − 2b. In the example
		// above they are 1 and −5. When x0 = −b, one x opens both locks.
		if(this.x.num == x0.num) {
			Lock.correct = true;
		}
		if(this.x.num == - this.x0.num - 2 * b.num) {
			Lock2.correct = true;
		}
		var bStr = this.b.num == 0 ? "x" : "(x " + this.b.operatorStr + ")";
		this.board.board.text = this.a.factorStr + bStr + "² = " + ExpandInt.s(this.c.num) + "\nx = " + ExpandInt.s(this.x.num);
	}
	/// <summary>
	/// x³ − a²x = x(x − a)(x + a), so the three locks open at 0, a and −a. With a = 0 all three
	/// coincide.
	/// </summary>
	void updateOneThreeEquation() {
		Lock.correct = this.x.num == 0;
		Lock2.correct = this.x.num == this.a.num;
		Lock3.correct = this.x.num == - this.a.num;
		var a2 = a.num * a.num;
		// A coefficient of 1, which occurs when a = ±1, is omitted from the text.
		var a2Str = a2 == 1 ? string.Empty : ExpandInt.s(a2);
		this.board.board.text = "x³ - " + a2Str + "x = 0\nx = " + ExpandInt.s(this.x.num);
	}
	/// <summary>
	/// The cubic shown is (x + a)³, with the triple root −a, so all three locks share one result.
	/// </summary>
	void updateOneThreeEquationB() {
		Lock.correct = this.x.num == - this.a.num;
		Lock2.correct = Lock.correct;
		Lock3.correct = Lock.correct;
		// The x² term and the constant share a's sign, because 3a and a³ are both negative when a
		// is.
		var sig = a.num >= 0 ? "+" : "-";
		this.board.board.text = "x³" + sig + ExpandInt.s(Mathf.Abs(3 * a.num)) + "x²" + "+" + ExpandInt.s(3 * a.num * a.num) + "x" + sig + ExpandInt.s(Mathf.Abs(a.num * a.num * a.num)) + "=0\nx = " + ExpandInt.s(x.num);
	}
	/// <summary>
	/// Product form with roots −a, −b, −c and −d, one lock each. Roots that are equal open their
	/// locks together.
	/// </summary>
	void updateOneFourEquation() {
		Lock.correct = this.x.num == - this.a.num;
		Lock2.correct = this.x.num == - this.b.num;
		Lock3.correct = this.x.num == - this.c.num;
		Lock4.correct = this.x.num == - this.d.num;

		// Zero counts as non-positive here and is written as "-0".
		var a = this.a.num > 0 ? "+" + ExpandInt.s(Mathf.Abs(this.a.num)) : "-" + ExpandInt.s(Mathf.Abs(this.a.num));
		var b = this.b.num > 0 ? "+" + ExpandInt.s(Mathf.Abs(this.b.num)) : "-" + ExpandInt.s(Mathf.Abs(this.b.num));
		var c = this.c.num > 0 ? "+" + ExpandInt.s(Mathf.Abs(this.c.num)) : "-" + ExpandInt.s(Mathf.Abs(this.c.num));
		var d = this.d.num > 0 ? "+" + ExpandInt.s(Mathf.Abs(this.d.num)) : "-" + ExpandInt.s(Mathf.Abs(this.d.num));

		this.board.board.text = "\n(x" + a + ")(x" + b + ")(x" + c + ")(x" + d + ")=0\nx = " + ExpandInt.s(x.num) + "\n";
	}
	/// <summary>
	/// x⁴ − (a² + b²)x² + a²b² factors as (x² − a²)(x² − b²), so the roots are ±a and ±b. Example:
	/// a = 1, b = 2 shows x⁴ − 5x² + 4.
	/// </summary>
	void updateOneFourEquationB() {
		Lock.correct = this.x.num == this.a.num;
		Lock2.correct = this.x.num == - this.a.num;
		Lock3.correct = this.x.num == this.b.num;
		Lock4.correct = this.x.num == - this.b.num;

		this.board.board.text = "x⁴ - " + ExpandInt.s(a.num * a.num + b.num * b.num) + "x² + " + ExpandInt.s(a.num * a.num * b.num * b.num) + " = 0\nx = " + ExpandInt.s(x.num);
	}
	/// <summary>
	/// Builds the right-hand sides from the hidden solution (x0, y0), so that solution always
	/// satisfies the system. Example: a = 1, b = 1, d = 1, e = −1, x0 = 3, y0 = 1 gives c = 4 and f
	/// = 2.
	/// </summary>
	void configTwoOneEquation() {
		this.c.num = this.a.num * this.x0.num + this.b.num * this.y0.num;
		this.f.num = this.d.num * this.x0.num + this.e.num * this.y0.num;
	}
	/// <summary>
	/// Opens only at the hidden solution. When the two equations are dependent, other solutions
	/// exist but are not accepted.
	/// </summary>
	void updateTwoOneEquation() {
		Lock.correct = this.x.num == this.x0.num && this.y.num == this.y0.num;
		// compose
		var exp1Str = (this.a.num == 0) ? string.Empty : this.a.factorStr + "x";
		var oppositeExp1Str = (this.a.num == 0) ? string.Empty : this.a.oppositeFactorStr + "x";
		var exp2Str = (this.d.num == 0) ? string.Empty : this.d.factorStr + "x";
		var oppositeExp2Str = (this.d.num == 0) ? string.Empty : this.d.oppositeFactorStr + "x";
		// A zero coefficient drops its term. The y term gets the operator-prefixed form only when
		// an x term comes before it on the same line.
		var exp3Str = (this.b.num == 0) ? string.Empty : (this.a.num == 0) ? this.b.factorStr + "y" : " " + this.b.factorOperatorStr + "y";
		var exp4Str = (this.e.num == 0) ? string.Empty : (this.d.num == 0) ? this.e.factorStr + "y" : " " + this.e.factorOperatorStr + "y";
		this.board.board.text = exp1Str + exp3Str + " = " + ExpandInt.s(this.c.num) + "\n" + exp2Str + exp4Str + " = " + ExpandInt.s(this.f.num) + "\nx = " + ExpandInt.s(this.x.num) + ", y = " + ExpandInt.s(this.y.num);
		// board2 shows each equation solved for y, with the x term moved across using the opposite
		// sign.
		this.board2.board.text = this.b.factorStr + "y = " + oppositeExp1Str + " " + this.c.operatorStr + "\n" + this.e.factorStr + "y = " + oppositeExp2Str + " " + this.f.operatorStr + "\nx = " + ExpandInt.s(this.x.num) + ", y = " + ExpandInt.s(this.y.num);
	}
	/// <summary>
	/// (x − a)(y − b) = 0 and (x − c)(y − d) = 0 are both satisfied at (a, d) and at (c, b), one
	/// lock each. Other solutions, such as x = a = c with any y, open neither lock.
	/// </summary>
	void updateTwoTwoEquation() {
		var x = this.x.num;
		var y = this.y.num;
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		var d = this.d.num;
		Lock.correct = x == a && y == d;
		Lock2.correct = x == c && y == b;
		this.board.board.text = "(x - " + ExpandInt.s(a) + ")(y - " + ExpandInt.s(b) + ") = 0\n(x - " + ExpandInt.s(c) + ")(y - " + ExpandInt.s(d) + ") = 0\nx = " + ExpandInt.s(x) + ", y = " + ExpandInt.s(y);
	}
	/// <summary>
	/// A sum of two squares is zero only at (a, b), so both locks share one result.
	/// </summary>
	void updateTwoTwoEquationB() {
		var x = this.x.num;
		var y = this.y.num;
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = x == a && y == b;
		Lock2.correct = Lock.correct;
		this.board.board.text = "(x-" + ExpandInt.s(a) + ")² + (y-" + ExpandInt.s(b) + ")² = 0\nx = " + ExpandInt.s(x) + ", y = " + ExpandInt.s(y);
	}
	/// <summary>
	/// Two circles of radius 5 centred at (3, 0) and (−3, 0) meet at (0, 4) and (0, −4), since 3² +
	/// 4² = 25. Each crossing has its own lock.
	/// </summary>
	void updateTwoTwoEquationC() {
		var x = this.x.num;
		var y = this.y.num;
		Lock.correct = x == 0 && y == 4;
		Lock2.correct = x == 0 && y == -4;
		this.board.board.text = "(x - 3)² + y² = 25\n(x + 3)² + y² = 25\nx = " + ExpandInt.s(x) + ", y = " + ExpandInt.s(y);
	}
	/// <summary>
	/// Builds the three right-hand sides d, h and l from the hidden solution (x0, y0, z0).
	/// </summary>
	void configThreeOneEquation() {
		this.d.num = this.a.num * this.x0.num + this.b.num * this.y0.num + this.c.num * this.z0.num;
		this.h.num = this.e.num * this.x0.num + this.f.num * this.y0.num + this.g.num * this.z0.num;
		this.l.num = this.i.num * this.x0.num + this.j.num * this.y0.num + this.k.num * this.z0.num;
	}
	void updateThreeOneEquation() {
		Lock.correct = this.x.num == this.x0.num && this.y.num == this.y0.num && this.z.num == this.z0.num;
		// compose
		var exp1Str = (this.a.num == 0) ? string.Empty : this.a.factorStr + "x";
		var exp2Str = (this.e.num == 0) ? string.Empty : this.e.factorStr + "x";
		var exp3Str = (this.i.num == 0) ? string.Empty : this.i.factorStr + "x";
		var exp4Str = (this.b.num == 0) ? string.Empty : (this.a.num == 0) ? this.b.factorStr + "y" : " " + this.b.factorOperatorStr + "y";
		var exp5Str = (this.f.num == 0) ? string.Empty : (this.e.num == 0) ? this.f.factorStr + "y" : " " + this.f.factorOperatorStr + "y";
		var exp6Str = (this.j.num == 0) ? string.Empty : (this.i.num == 0) ? this.j.factorStr + "y" : " " + this.j.factorOperatorStr + "y";
		// The z term loses its leading operator only when both the x and y terms on that line are
		// zero.
		var exp7Str = (this.c.num == 0) ? string.Empty : (this.a.num == 0 && this.b.num == 0) ? this.c.factorStr + "z" : " " + this.c.factorOperatorStr + "z";
		var exp8Str = (this.g.num == 0) ? string.Empty : (this.e.num == 0 && this.f.num == 0) ? this.g.factorStr + "z" : " " + this.g.factorOperatorStr + "z";
		var exp9Str = (this.k.num == 0) ? string.Empty : (this.i.num == 0 && this.j.num == 0) ? this.k.factorStr + "z" : " " + this.k.factorOperatorStr + "z";
		this.board.board.text = exp1Str + exp4Str + exp7Str + " = " + ExpandInt.s(this.d.num) + "\n" + exp2Str + exp5Str + exp8Str + " = " + ExpandInt.s(this.h.num) + "\n" + exp3Str + exp6Str + exp9Str + " = " + ExpandInt.s(this.l.num) + "\nx=" + ExpandInt.s(this.x.num) + ", y=" + ExpandInt.s(this.y.num) + ", z=" + ExpandInt.s(this.z.num);
	}
	/// <summary>
	/// An x of 1 skips generation and keeps the dictionary's c to g. Otherwise the terms extend a
	/// and b with the common difference b − a. Example: a = 2, b = 5 fills 8, 11, 14, 17, 20.
	/// </summary>
	void configArithmeticProgression() {
		if(this.x.num == 1) return;
		var d = this.b.num - this.a.num;
		this.c.num = this.b.num + d;
		this.d.num = this.c.num + d;
		this.e.num = this.d.num + d;
		this.f.num = this.e.num + d;
		this.g.num = this.f.num + d;
	}
	/// <summary>
	/// Lock checks that all seven terms keep the difference b − a, and Lock2 checks that S is their
	/// nonzero sum. Example: 2, 5, ..., 20 needs S = 77.
	/// </summary>
	void updateArithmeticProgression() {
		var d = this.b.num - this.a.num;
		if(this.c.num == this.b.num + d && this.d.num == this.c.num + d && this.e.num == this.d.num + d && this.f.num == this.e.num + d && this.g.num == this.f.num + d) {
			Lock.correct = true;
		} else {
			Lock.correct = false;
		}
		Lock2.correct = this.S.num == (this.a.num + this.b.num + this.c.num + this.d.num + this.e.num + this.f.num + this.g.num) && this.S.num != 0;
		// The board shows the sequence forward, then backward, then the pairwise sums, each equal
		// to a + g, leading to 2T = 7(a + g).
		this.board.board.text = ExpandInt.s(this.a.num) + "+" + ExpandInt.s(this.b.num) + "+" + ExpandInt.s(this.c.num) + "+" + ExpandInt.s(this.d.num) + "+" + ExpandInt.s(this.e.num) + "+" + ExpandInt.s(this.f.num) + "+" + ExpandInt.s(this.g.num) + " = T" + "\n" + ExpandInt.s(this.g.num) + "+" + ExpandInt.s(this.f.num) + "+" + ExpandInt.s(this.e.num) + "+" + ExpandInt.s(this.d.num) + "+" + ExpandInt.s(this.c.num) + "+" + ExpandInt.s(this.b.num) + "+" + ExpandInt.s(this.a.num) + " = T" + "\n" + ExpandInt.s(this.a.num + this.g.num) + "+" + ExpandInt.s(this.b.num + this.f.num) + "+" + ExpandInt.s(this.c.num + this.e.num) + "+" + ExpandInt.s(this.d.num + this.d.num) + "+" + ExpandInt.s(this.e.num + this.c.num) + "+" + ExpandInt.s(this.f.num + this.b.num) + "+" + ExpandInt.s(this.g.num + this.a.num) + "=2T" + "\nT = " + ExpandInt.s(this.S.num);
	}
	/// <summary>
	/// Fixed answer: the general formula's denominator is 2.
	/// </summary>
	void updateArithmeticProgressionB() {
		Lock.correct = this.S.num == 2;
		this.board.board.text = "1+2+…+n=T" + "\n" + "n+…+2+1=T" + "\n" + "(n+1)+(n+1)+…+(n+1)=2T\nT=n(n+1)/" + ExpandInt.s(this.S.num);
	}
	/// <summary>
	/// Skips generation when x is 1, and also when a is 0 to avoid a division by zero. The ratio is
	/// b/a truncated. Example: a = 1, b = 2 fills 4, 8, 16, 32, 64.
	/// </summary>
	void configGeometricProgression() {
		if(this.x.num == 1) return;
		if(this.a.num == 0) return;
		int q = this.b.num / this.a.num;
		this.c.num = this.b.num * q;
		this.d.num = this.c.num * q;
		this.e.num = this.d.num * q;
		this.f.num = this.e.num * q;
		this.g.num = this.f.num * q;
	}
	void updateGeometricProgression() {
		// An a of 0 returns before any lock is touched, leaving Lock and Lock2 as they were.
		if(this.a.num == 0) return;
		int q = this.b.num / this.a.num;
		// The divisibility test rejects ratios that are not whole, such as a = 2, b = 5.
		if(this.b.num % this.a.num == 0 && this.c.num == this.b.num * q && this.d.num == this.c.num * q && this.e.num == this.d.num * q && this.f.num == this.e.num * q && this.g.num == this.f.num * q) {
			Lock.correct = true;
		} else {
			Lock.correct = false;
		}
		Lock2.correct = this.S.num == (this.a.num + this.b.num + this.c.num + this.d.num + this.e.num + this.f.num + this.g.num) && this.S.num != 0;
		// The second line shows each term times q, and the third subtracts the first term from the
		// last shifted term. Example: 1, 2, ..., 64 gives 128 − 1 = 127 = T.
		this.board.board.text = ExpandInt.s(this.a.num) + "+" + ExpandInt.s(this.b.num) + "+" + ExpandInt.s(this.c.num) + "+" + ExpandInt.s(this.d.num) + "+" + ExpandInt.s(this.e.num) + "+" + ExpandInt.s(this.f.num) + "+" + ExpandInt.s(this.g.num) + "=T" + "\n" + ExpandInt.s(this.a.num * q) + "+" + ExpandInt.s(this.b.num * q) + "+" + ExpandInt.s(this.c.num * q) + "+" + ExpandInt.s(this.d.num * q) + "+" + ExpandInt.s(this.e.num * q) + "+" + ExpandInt.s(this.f.num * q) + "+" + ExpandInt.s(this.g.num * q) + "=" + ExpandInt.s(q) + "T" + "\n" + ExpandInt.s(this.g.num * q) + "-" + ExpandInt.s(this.a.num) + " = 2T-T" + "\nT = " + ExpandInt.s(this.S.num);
	}
	/// <summary>
	/// 1/q + 1/q² + ... equals 1/(q − 1), so Lock checks S = a − 1. Example: a = 3 expects 2,
	/// meaning T = 1/2.
	/// </summary>
	void updateGeometricProgressionB() {
		if(this.a.num == 0) return;
		int q = this.a.num;
		Lock.correct = this.S.num == q - 1;
		this.board.board.text = "1/" + ExpandInt.s(q) + " + 1/" + ExpandInt.s(q) + "² + 1/" + ExpandInt.s(q) + "³ + … = T" + "\n" + "1 + 1/" + ExpandInt.s(q) + " + 1/" + ExpandInt.s(q) + "² + … = 1+T" + "\n 1 + 1/" + ExpandInt.s(q) + " + 1/" + ExpandInt.s(q) + "² + … = " + ExpandInt.s(q) + "T" + "\n1+T = " + ExpandInt.s(q) + "T, T = 1/" + ExpandInt.s(this.S.num);
	}
	/// <summary>
	/// Adds an arithmetic sequence that starts at a with step b − a to a geometric sequence that
	/// starts at a with ratio b/a. Example: a = 1, b = 2 gives 2, 4, 7, 12, 21, 38, 71.
	/// </summary>
	void configArithmeticGeometricProgression() {
		if(this.x.num == 1) return;
		if(this.a.num == 0) return;
		int d = this.b.num - this.a.num;
		int q = this.b.num / this.a.num;
		int a1 = this.a.num;
		int b1 = this.a.num;

		int a2 = a1 + d;
		int b2 = b1 * q;
		int a3 = a2 + d;
		int b3 = b2 * q;
		int a4 = a3 + d;
		int b4 = b3 * q;
		int a5 = a4 + d;
		int b5 = b4 * q;
		int a6 = a5 + d;
		int b6 = b5 * q;
		int a7 = a6 + d;
		int b7 = b6 * q;
		// a and b are overwritten here, so the values that set the step and ratio are gone once
		// config finishes.
		this.a.num = a1 + b1;
		this.b.num = a2 + b2;
		this.c.num = a3 + b3;
		this.d.num = a4 + b4;
		this.e.num = a5 + b5;
		this.f.num = a6 + b6;
		this.g.num = a7 + b7;
	}
	/// <summary>
	/// Only Lock2 is set here: S must be the nonzero sum of the seven terms, 155 in the example
	/// above.
	/// </summary>
	void updateArithmeticGeometricProgression() {
		Lock2.correct = this.S.num == (this.a.num + this.b.num + this.c.num + this.d.num + this.e.num + this.f.num + this.g.num) && this.S.num != 0;
		this.board.board.text = "\n" + ExpandInt.s(this.a.num) + "+" + ExpandInt.s(this.b.num) + "+" + ExpandInt.s(this.c.num) + "+" + ExpandInt.s(this.d.num) + "+" + ExpandInt.s(this.e.num) + "+" + ExpandInt.s(this.f.num) + "+" + ExpandInt.s(this.g.num) + "=T\nT = " + ExpandInt.s(this.S.num) + "\n";
	}
	/// <summary>
	/// Unless x is 1, fills a to g with the squares of y through y + 6. Example: y = 2 gives 4, 9,
	/// ..., 64.
	/// </summary>
	void configSquareProgression() {
		if(this.x.num == 1) return;
		this.a.num = this.y.num * this.y.num;
		this.b.num = (this.y.num + 1) * (this.y.num + 1);
		this.c.num = (this.y.num + 2) * (this.y.num + 2);
		this.d.num = (this.y.num + 3) * (this.y.num + 3);
		this.e.num = (this.y.num + 4) * (this.y.num + 4);
		this.f.num = (this.y.num + 5) * (this.y.num + 5);
		this.g.num = (this.y.num + 6) * (this.y.num + 6);
	}
	/// <summary>
	/// Lock checks the same seven squares; the board is not updated for this Id.
	/// </summary>
	void updateSquareProgression() {
		if(this.a.num == this.y.num * this.y.num && this.b.num == (this.y.num + 1) * (this.y.num + 1) && this.c.num == (this.y.num + 2) * (this.y.num + 2) && this.d.num == (this.y.num + 3) * (this.y.num + 3) && this.e.num == (this.y.num + 4) * (this.y.num + 4) && this.f.num == (this.y.num + 5) * (this.y.num + 5) && this.g.num == (this.y.num + 6) * (this.y.num + 6)) {
			Lock.correct = true;
		} else {
			Lock.correct = false;
		}
	}
	/// <summary>
	/// Unless x is 1, fills a to g with the cubes of y through y + 6.
	/// </summary>
	void configCubicProgression() {
		if(this.x.num == 1) return;
		this.a.num = this.y.num * this.y.num * this.y.num;
		this.b.num = (this.y.num + 1) * (this.y.num + 1) * (this.y.num + 1);
		this.c.num = (this.y.num + 2) * (this.y.num + 2) * (this.y.num + 2);
		this.d.num = (this.y.num + 3) * (this.y.num + 3) * (this.y.num + 3);
		this.e.num = (this.y.num + 4) * (this.y.num + 4) * (this.y.num + 4);
		this.f.num = (this.y.num + 5) * (this.y.num + 5) * (this.y.num + 5);
		this.g.num = (this.y.num + 6) * (this.y.num + 6) * (this.y.num + 6);
	}
	void updateCubicProgression() {
		if(this.a.num == this.y.num * this.y.num * this.y.num && this.b.num == (this.y.num + 1) * (this.y.num + 1) * (this.y.num + 1) && this.c.num == (this.y.num + 2) * (this.y.num + 2) * (this.y.num + 2) && this.d.num == (this.y.num + 3) * (this.y.num + 3) * (this.y.num + 3) && this.e.num == (this.y.num + 4) * (this.y.num + 4) * (this.y.num + 4) && this.f.num == (this.y.num + 5) * (this.y.num + 5) * (this.y.num + 5) && this.g.num == (this.y.num + 6) * (this.y.num + 6) * (this.y.num + 6)) {
			Lock.correct = true;
		} else {
			Lock.correct = false;
		}
	}
	/// <summary>
	/// Unless x is 1, z is the constant second difference, y the first difference and y2 the first
	/// term. Example: z = 2, y = 3, y2 = 1 gives 1, 4, 9, 16, 25, 36, 49.
	/// </summary>
	void configOrder2ArithmeticProgression() {
		if(this.x.num == 1) return;
		var t1 = this.z.num;
		var t2 = this.y.num;
		var t3 = t2 + t1;
		var t4 = t3 + t1;
		var t5 = t4 + t1;
		var t6 = t5 + t1;
		var t7 = t6 + t1;
		var a2 = this.y2.num;
		var a3 = a2 + t2;
		var a4 = a3 + t3;
		var a5 = a4 + t4;
		var a6 = a5 + t5;
		var a7 = a6 + t6;
		var a8 = a7 + t7;
		this.a.num = a2;
		this.b.num = a3;
		this.c.num = a4;
		this.d.num = a5;
		this.e.num = a6;
		this.f.num = a7;
		this.g.num = a8;
	}
	/// <summary>
	/// Writes the six first differences into h to m and mirrors each one into its Item when one is
	/// attached. Lock opens when consecutive differences all change by the same amount.
	/// </summary>
	void updateOrder2ArithmeticProgression() {
		this.h.num = this.b.num - this.a.num;
		this.i.num = this.c.num - this.b.num;
		this.j.num = this.d.num - this.c.num;
		this.k.num = this.e.num - this.d.num;
		this.l.num = this.f.num - this.e.num;
		this.m.num = this.g.num - this.f.num;
		// configItem attaches Items to a through i only, so j to m are synced only if something
		// else has given them Items.
		if(this.h.item != null) this.h.item.a = this.h.num;
		if(this.i.item != null) this.i.item.a = this.i.num;
		if(this.j.item != null) this.j.item.a = this.j.num;
		if(this.k.item != null) this.k.item.a = this.k.num;
		if(this.l.item != null) this.l.item.a = this.l.num;
		if(this.m.item != null) this.m.item.a = this.m.num;
		var d = this.i.num - this.h.num;
		if(d == this.j.num - this.i.num && d == this.k.num - this.j.num && d == this.l.num - this.k.num && d == this.m.num - this.l.num) {
			Lock.correct = true;
		} else {
			Lock.correct = false;
		}
	}
	/// <summary>
	/// Fixed answer: the first thirteen Fibonacci numbers starting 1, 1.
	/// </summary>
	void updateFibonacci() {
		if(this.a.num == 1 && this.b.num == 1 && this.c.num == 2 && this.d.num == 3 && this.e.num == 5 && this.f.num == 8 && this.g.num == 13 && this.h.num == 21 && this.i.num == 34 && this.j.num == 55 && this.k.num == 89 && this.l.num == 144 && this.m.num == 233) {
			Lock.correct = true;
		} else {
			Lock.correct = false;
		}
	}
	/// <summary>
	/// a(n) = a·n² + b·n + c. The board shows the values at n = 1 and n = 2, and Lock opens when x
	/// equals the value at n = 3. Example: a = 1, b = 0, c = 1 shows 2, 5, and x must be 10.
	/// </summary>
	void updatePolynomialProgression() {
		Lock.correct = this.x.num == this.a.num * 3 * 3 + this.b.num * 3 + this.c.num;

		var a = this.a.num + this.b.num + this.c.num;
		var b = this.a.num * 2 * 2 + this.b.num * 2 + this.c.num;
		var c = this.a.num == 0 ? string.Empty : this.a.factorStr + "n² ";
		// With no n² term the n term has no leading operator; otherwise it gets the
		// operator-prefixed form.
		var d = this.a.num == 0 ? this.b.factorStr + "n" : this.b.factorOperatorStr + "n";
		var f = this.c.num == 0 ? string.Empty : " " + this.c.operatorStr;
		var e = "a(n) = " + c + d + f;
		var g = ExpandInt.s(a) + ", " + ExpandInt.s(b) + ", " + ExpandInt.s(this.x.num) + ", …";

		this.board.board.text = e + "\n" + g;
	}
	/// <summary>
	/// Fixed answer: rows 0 to 5 of Pascal's triangle laid out across a to n and then x0, y0, z0,
	/// x, y, z and x2.
	/// </summary>
	void updateYanghui() {
		Lock.correct =
			this.a.num == 1 &&
			this.b.num == 1 && this.c.num == 1 &&
			this.d.num == 1 && this.e.num == 2 && this.f.num == 1 &&
			this.g.num == 1 && this.h.num == 3 && this.i.num == 3 && this.j.num == 1 &&
			this.k.num == 1 && this.l.num == 4 && this.m.num == 6 && this.n.num == 4 && this.x0.num == 1 &&
			this.y0.num == 1 && this.z0.num == 5 && this.x.num == 10 && this.y.num == 10 && this.z.num == 5 && this.x2.num == 1;
	}
	/// <summary>
	/// Gives each of a to i an Item holding its current value. updateOrder2ArithmeticProgression
	/// later keeps the Items on h and i in sync.
	/// </summary>
	void configItem() {
		foreach(var p in new Parameter[] { this.a, this.b, this.c, this.d, this.e, this.f, this.g, this.h, this.i }) {
			var item = new Item();
			item.a = p.num;
			p.item = item;
		}
	}
	/// <summary>
	/// Lock opens when V equals a³.
	/// </summary>
	void updateCube() {
		var a = this.a.num;
		Lock.correct = this.V.num == a * a * a;
		var text1 = ExpandInt.s(a);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(30, 45, 40, 20, text1),
			Tuple.NewFS(55, 18, 40, 20, text1),
			Tuple.NewFS(40, 72, 40, 20, text1),
			Tuple.NewFS(55, 45, 80, 20, "V"),
			Tuple.NewFS(135, 60, 80, 20, "V = " + text1 + "³"),
			Tuple.NewFS(135, 40, 80, 20, "  = " + ExpandInt.s(this.V.num)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCube"
		};
	}
	/// <summary>
	/// Each of the six faces with a non-negative value gets a square Item; a value of 0 takes the
	/// cube's own side V. A negative value attaches no Item.
	/// </summary>
	void configCubeTeleporter() {
		foreach(var p in new Parameter[] { this.a, this.b, this.c, this.d, this.e, this.f }) {
			var a = p.num;
			if(a >= 0) {
				var i = new Item();
				i.type = ItemType.shapeSquare;
				i.a = a > 0 ? a : this.V.num;
				p.item = i;
			}
		}
		var v = new Item();
		v.type = ItemType.figureCube;
		v.a = this.V.num;
		V.item = v;
	}
	/// <summary>
	/// V opens, and its Item activates, only when all six faces hold Items whose side equals V. A
	/// missing Item counts as −1 and fails.
	/// </summary>
	void updateCubeTeleporter() {
		var b = true;
		var target = this.V.num;
		foreach(var p in new Parameter[] { this.a, this.b, this.c, this.d, this.e, this.f }) {
			int a = -1;
			if(p.item != null) {
				a = p.item.a;
			}
			if(a != target) { b = false; break; }
		}
		this.V.correct = b;
		if(this.V.item != null) this.V.item.activated = b;

		this.board.board.imageIds = new string[] {
			"puzzleCubeTeleporter"
		};
		var volume = "---";
		var a1 = this.a.item != null ? this.a.item.valueString : "0";
		var b1 = this.b.item != null ? this.b.item.valueString : "0";
		var c1 = this.c.item != null ? this.c.item.valueString : "0";
		var d1 = this.d.item != null ? this.d.item.valueString : "0";
		var e1 = this.e.item != null ? this.e.item.valueString : "0";
		var f1 = this.f.item != null ? this.f.item.valueString : "0";
		// A volume is shown only when all six face strings match, and it is computed from face a's
		// side. With no Items at all, every face reads "0" and the volume shown is 0.
		if(a1 == b1 && a1 == c1 && a1 == d1 && a1 == e1 && a1 == f1) {
			var a = this.a.item != null ? this.a.item.a : 0;
			volume = ExpandInt.s(a * a * a);
		}
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(29, 50, 40, 20, a1),
			Tuple.NewFS(57, 50, 40, 20, b1),
			Tuple.NewFS(85, 50, 40, 20, c1),
			Tuple.NewFS(113, 50, 40, 20, d1),
			Tuple.NewFS(57, 78, 40, 20, e1),
			Tuple.NewFS(57, 22, 40, 20, f1),
			Tuple.NewFS(159, 50, 40, 20, volume),
		};
	}
	/// <summary>
	/// The labels show the sides as a, 2b and 3c, so (a·2b/2)·3c/3 reduces to a·b·c, which is what
	/// Lock checks.
	/// </summary>
	void updatePyramid() {
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		Lock.correct = this.V.num == a * b * c;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(65, 12, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(86, 30, 30, 15, ExpandInt.s(b * 2)),
			Tuple.NewFS(75, 50, 30, 15, ExpandInt.s(c * 3)),
			Tuple.NewFS(140, 70, 120, 15, "V = (" + ExpandInt.s(a) + "×" + ExpandInt.s(2 * b) + "/2)×" + ExpandInt.s(c * 3) + "/3"),
			Tuple.NewFS(140, 40, 120, 15, "  = " + ExpandInt.s(this.V.num)),
		};
		this.board.board.imageIds = new string[] {
			"puzzlePyramid"
		};
	}
	/// <summary>
	/// Stores d·e·f in V. updateTeleporter then needs a·b·c/6 to equal that value.
	/// </summary>
	void configPyramidTeleporter() {
		this.V.num = this.d.num * this.e.num * this.f.num;
		var i = new Item();
		i.type = ItemType.figurePyramid;
		i.a = this.d.num;
		i.b = this.e.num;
		i.c = this.f.num;
		this.V.item = i;
	}
	/// <summary>
	/// data/6 is the volume (a·b/2)·c/3. It counts only when exact. Example: a = 2, b = 3, c = 5
	/// gives 5.
	/// </summary>
	void updatePyramidTeleporter() {
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		var data = a * b * c;
		var correct = false;
		if(data % 6 == 0 && this.V.num == data / 6) {
			correct = true;
		}
		this.V.correct = correct;
		if(this.V.item != null) this.V.item.activated = correct;

		// When 6 does not divide data, the volume is shown as a reduced fraction. Example: data =
		// 8 shows 4/3.
		var fraction = reduceFraction(data, 6);
		var volume = data % 6 == 0 ? ExpandInt.s(data / 6) : ExpandInt.s(fraction.First) + "/" + ExpandInt.s(fraction.Second);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(65, 12, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(86, 30, 30, 15, ExpandInt.s(b)),
			Tuple.NewFS(75, 50, 30, 15, ExpandInt.s(c)),
			Tuple.NewFS(140, 70, 120, 15, "V = (" + ExpandInt.s(a) + "×" + ExpandInt.s(b) + "/2)×" + ExpandInt.s(c) + "/3"),
			Tuple.NewFS(140, 40, 120, 15, "  = " + volume),
		};
		this.board.board.imageIds = new string[] {
			"puzzlePyramid"
		};
	}
	/// <summary>
	/// Lock opens when V equals a·b·c.
	/// </summary>
	void updateCuboid() {
		var a = this.a.num;
		var b = this.b.num;
		var c = this.c.num;
		Lock.correct = this.V.num == a * b * c;
		var text1 = ExpandInt.s(a);
		var text2 = ExpandInt.s(b);
		var text3 = ExpandInt.s(c);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(30, 45, 40, 20, text1),
			Tuple.NewFS(65, 18, 40, 20, text2),
			Tuple.NewFS(40, 72, 40, 20, text3),
			Tuple.NewFS(65, 45, 80, 20, "V"),
			Tuple.NewFS(145, 60, 80, 20, "V = " + text1 + "×" + text2 + "×" + text3),
			Tuple.NewFS(145, 40, 80, 20, "  = " + ExpandInt.s(this.V.num)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCuboid"
		};
	}
	/// <summary>
	/// Draws three distinct primes from 2, 3, 5 and 7 as the box sides, and stores their product in
	/// V.
	/// </summary>
	void configCuboidTeleporter() {
		var list = new List<int> { 2, 3, 5, 7 };
		var a = new List<int>();
		var i = UnityEngine.Random.Range(0, list.Count);
		a.Add(list[i]);
		list.RemoveAt(i);
		i = UnityEngine.Random.Range(0, list.Count);
		a.Add(list[i]);
		list.RemoveAt(i);
		i = UnityEngine.Random.Range(0, list.Count);
		a.Add(list[i]);
		list.RemoveAt(i);
		var v = new Item();
		v.type = ItemType.figureCuboid;
		v.a = a[0];
		v.b = a[1];
		v.c = a[2];
		V.item = v;
		V.num = v.a * v.b * v.c;
	}
	/// <summary>
	/// Reads the six face areas from the Items' text. Opposite faces must match (a with b, c with
	/// d, e with f). The product of three different face areas equals the square of the volume.
	/// Example: sides 2, 3, 5 give faces 6, 15 and 10, whose product 900 = 30².
	/// </summary>
	void updateCuboidTeleporter() {
		var correct = false;
		var volume = "---";
		var a = this.a.item != null ? this.a.item.valueString : "0";
		var b = this.b.item != null ? this.b.item.valueString : "0";
		var c = this.c.item != null ? this.c.item.valueString : "0";
		var d = this.d.item != null ? this.d.item.valueString : "0";
		var e = this.e.item != null ? this.e.item.valueString : "0";
		var f = this.f.item != null ? this.f.item.valueString : "0";
		var anum = Expandstring.intValue(a);
		var bnum = Expandstring.intValue(b);
		var cnum = Expandstring.intValue(c);
		var dnum = Expandstring.intValue(d);
		var enum_ = Expandstring.intValue(e);
		var fnum = Expandstring.intValue(f);
		if(anum == bnum && cnum == dnum && enum_ == fnum) {
			// The displayed volume is the truncated square root, so a non-square product shows a
			// rounded-down value.
			volume = ExpandInt.s((int)Mathf.Sqrt(anum * cnum * fnum));
			// The check compares squares, so it does not depend on the truncated root shown on the
			// board.
			if(this.V.num * this.V.num == anum * cnum * fnum) {
				correct = true;
			}
		}
		this.V.correct = correct;
		if(this.V.item != null) this.V.item.activated = correct;

		this.board.board.imageIds = new string[] {
			"puzzleCuboidTeleporter"
		};
		// The labels place a, c, b, d across the middle row, so the matched pairs a with b and c
		// with d are not next to each other in the net.
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(31, 50, 40, 20, a),
			Tuple.NewFS(57, 50, 40, 20, c),
			Tuple.NewFS(83, 50, 40, 20, b),
			Tuple.NewFS(111, 50, 40, 20, d),
			Tuple.NewFS(57, 74, 40, 20, e),
			Tuple.NewFS(57, 26, 40, 20, f),
			Tuple.NewFS(159, 50, 40, 20, volume),
		};
	}

	/// <summary>
	/// S is replaced by V here: Lock checks V against a²·b, with π shown beside it.
	/// </summary>
	void updateCylinder() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = this.V.num == a * a * b;
		var text1 = ExpandInt.s(a);
		var text2 = ExpandInt.s(b);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(78, 83, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(27, 45, 40, 20, ExpandInt.s(b)),
			Tuple.NewFS(65, 40, 80, 20, "V"),
			Tuple.NewFS(140, 60, 80, 20, "V = " + text1 + "²×π×" + text2),
			Tuple.NewFS(140, 40, 80, 20, "  = " + ExpandInt.s(this.V.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCylinder"
		};
	}
	/// <summary>
	/// Stores c²·d in V and builds the target cylinder Item from c and d.
	/// </summary>
	void configCylinderTeleporter() {
		this.V.num = this.c.num * this.c.num * this.d.num;
		var i = new Item();
		i.type = ItemType.figureCylinder;
		i.a = this.c.num;
		i.b = this.d.num;
		this.V.item = i;
	}
	/// <summary>
	/// V opens when a²·b equals the target c²·d.
	/// </summary>
	void updateCylinderTeleporter() {
		this.V.correct = (this.V.num == this.a.num * this.a.num * this.b.num);
		if(this.V.item != null) this.V.item.activated = this.V.correct;

		var volume = ExpandInt.s(this.a.num * this.a.num * this.b.num);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(78, 83, 40, 20, ExpandInt.s(this.a.num)),
			Tuple.NewFS(27, 45, 40, 20, ExpandInt.s(this.b.num)),
			Tuple.NewFS(65, 40, 80, 20, "V"),
			Tuple.NewFS(140, 60, 80, 20, "V = " + ExpandInt.s(this.a.num) + "²×π×" + ExpandInt.s(this.b.num)),
			Tuple.NewFS(140, 40, 80, 20, "  = " + volume + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCylinder"
		};
	}
	/// <summary>
	/// The height is shown as 3b, so a²·3b/3 reduces to a²·b.
	/// </summary>
	void updateCone() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = this.V.num == a * a * b;
		var text1 = ExpandInt.s(a);
		var text2 = ExpandInt.s(3 * b);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(78, 42, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(56, 50, 40, 20, ExpandInt.s(3 * b)),
			Tuple.NewFS(130, 60, 120, 20, "V = " + text1 + "²×π×" + text2 + "/3"),
			Tuple.NewFS(130, 40, 120, 20, "  = " + ExpandInt.s(this.V.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCone"
		};
	}
	void configConeTeleporter() {
		this.V.num = this.c.num * this.c.num * this.d.num;
		var i = new Item();
		i.type = ItemType.figureCone;
		i.a = this.c.num;
		i.b = this.d.num;
		this.V.item = i;
	}
	/// <summary>
	/// data/3 is the cone volume coefficient and counts only when exact. Example: a = 3, b = 1
	/// gives 3.
	/// </summary>
	void updateConeTeleporter() {
		var a = this.a.num;
		var b = this.b.num;
		var data = a * a * b;
		var correct = false;
		if(data % 3 == 0 && this.V.num == data / 3) {
			correct = true;
		}
		this.V.correct = correct;
		if(this.V.item != null) this.V.item.activated = correct;

		var fraction = reduceFraction(data, 3);
		var volume = data % 3 == 0 ? ExpandInt.s(data / 3) : ExpandInt.s(fraction.First) + "/" + ExpandInt.s(fraction.Second);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(78, 42, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(56, 50, 40, 20, ExpandInt.s(b)),
			Tuple.NewFS(130, 60, 120, 20, "V = " + ExpandInt.s(a) + "²×π×" + ExpandInt.s(b) + "/3"),
			Tuple.NewFS(130, 40, 120, 20, "  = " + volume + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleCone"
		};
	}

	/// <summary>
	/// The radius is shown as 3a, so (3a)³·4/3 = 36a³, matching the check a³·9·4.
	/// </summary>
	void updateSphere() {
		var a = this.a.num;
		Lock.correct = this.V.num == a * a * a * 9 * 4;
		var text1 = ExpandInt.s(3 * a);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(75, 56, 40, 18, ExpandInt.s(3 * a)),
			Tuple.NewFS(140, 65, 120, 20, "V = " + text1 + "³×π×4/3"),
			Tuple.NewFS(140, 40, 120, 20, "  = " + ExpandInt.s(this.V.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleSphere"
		};
	}
	/// <summary>
	/// V = 36·b³ matches a sphere of radius 3b, which is what updateSphereTeleporter computes at a
	/// = 3b.
	/// </summary>
	void configSphereTeleporter() {
		this.V.num = this.b.num * this.b.num * this.b.num * 9 * 4;
		var i = new Item();
		i.type = ItemType.figureSphere;
		i.a = this.b.num;
		this.V.item = i;
	}
	/// <summary>
	/// Volume coefficient 4a³/3, counted only when 3 divides a³. Example: b = 1 sets V = 36, which
	/// opens at a = 3, since 27·4/3 = 36.
	/// </summary>
	void updateSphereTeleporter() {
		var a = this.a.num;
		var data = a * a * a;
		var correct = false;
		if(data % 3 == 0 && this.V.num == 4 * data / 3) {
			correct = true;
		}
		this.V.correct = correct;
		if(this.V.item != null) this.V.item.activated = correct;

		// When a³ is not a multiple of 3, the volume is shown as 4a³/3 reduced. Example: a = 2
		// shows 32/3.
		var fraction = reduceFraction(4 * data, 3);
		var volume = data % 3 == 0 ? ExpandInt.s(4 * data / 3) : ExpandInt.s(fraction.First) + "/" + ExpandInt.s(fraction.Second);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(75, 56, 40, 18, ExpandInt.s(a)),
			Tuple.NewFS(140, 65, 120, 20, "V = " + ExpandInt.s(a) + "³×π×4/3"),
			Tuple.NewFS(140, 40, 120, 20, "  = " + volume + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleSphere"
		};
	}
	/// <summary>
	/// Lock opens when S equals a².
	/// </summary>
	void updateZugengA() {
		var a = this.a.num;
		Lock.correct = this.S.num == a * a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(20, 85, 40, 20, "A"),
			Tuple.NewFS(78, 70, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(65, 50, 80, 15, "S₁"),
			Tuple.NewFS(140, 60, 80, 20, "S₁ = " + ExpandInt.s(a) + "²×π"),
			Tuple.NewFS(140, 40, 80, 20, "  = " + ExpandInt.s(this.S.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengA"
		};
	}
	void updateZugengB() {
		var a = this.a.num;
		var b = this.b.num;
		// Integer division: a/b truncates before squaring. Example: a = 6, b = 3 expects 4.
		Lock.correct = this.S.num == a / b * (a / b);
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(20, 85, 40, 20, "B"),
			Tuple.NewFS(78, 70, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(65, 50, 40, 15, "S₂"),
			Tuple.NewFS(35, 39, 40, 15, "h"),
			Tuple.NewFS(20, 48, 40, 15, "3"),
			Tuple.NewFS(74, 30, 40, 15, "r"),
			Tuple.NewFS(140, 70, 80, 20, "r/h = 3/3"),
			Tuple.NewFS(140, 50, 80, 20, "S₂ = r²×π"),
			Tuple.NewFS(140, 30, 80, 20, "  = " + this.S.factorStr + "h²π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengB"
		};
	}
	void updateZugengC() {
		var a = this.a.num;
		Lock.correct = this.S.num == a * a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(30, 85, 40, 20, "A - B"),
			Tuple.NewFS(78, 70, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(87, 50, 40, 15, "S"),
			Tuple.NewFS(26, 39, 40, 15, "h"),
			Tuple.NewFS(15, 48, 40, 15, "3"),
			Tuple.NewFS(140, 60, 80, 20, "S = S₁ - S₂"),
			Tuple.NewFS(140, 40, 80, 20, "  = (" + ExpandInt.s(this.S.num) + " - h²)π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengC"
		};
	}
	/// <summary>
	/// Truncating integer arithmetic: V must equal a²·b·2/3. Example: a = 3, b = 3 expects 18.
	/// </summary>
	void updateZugengD() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = this.V.num == a * a * b * 2 / 3;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(30, 85, 40, 20, "A - B"),
			Tuple.NewFS(78, 70, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(15, 48, 40, 15, "3"),
			Tuple.NewFS(140, 70, 80, 18, "V = " + ExpandInt.s(a) + "²π×" + ExpandInt.s(b) + " - "),
			Tuple.NewFS(140, 50, 80, 18, "    " + ExpandInt.s(a) + "²π×" + ExpandInt.s(b) + "/3"),
			Tuple.NewFS(140, 30, 80, 18, "  = " + ExpandInt.s(this.V.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengD"
		};
	}
	/// <summary>
	/// Lock opens when S equals a; the board shows S inside the trapezoid formula.
	/// </summary>
	void updateZugengE() {
		var a = this.a.num;
		Lock.correct = this.S.num == a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(20, 50, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(55, 20, 40, 20, "x"),
			Tuple.NewFS(90, 42, 40, 20, "h"),
			Tuple.NewFS(55, 46, 40, 20, "S"),
			Tuple.NewFS(140, 50, 120, 20, "S = (" + ExpandInt.s(this.S.num) + "+h)x/2"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengE"
		};
	}
	/// <summary>
	/// Here the answer is x, not S: Lock opens when x equals a.
	/// </summary>
	void updateZugengF() {
		var a = this.a.num;
		Lock.correct = this.x.num == a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(20, 50, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(48, 46, 40, 20, "x"),
			Tuple.NewFS(80, 40, 40, 20, "h"),
			Tuple.NewFS(90, 37, 40, 20, "y"),
			Tuple.NewFS(75, 23, 40, 20, "6π"),
			Tuple.NewFS(140, 80, 120, 20, "y/h = 6π/3"),
			Tuple.NewFS(140, 65, 120, 20, "x = 6π - y"),
			Tuple.NewFS(140, 50, 120, 20, "= 2π(" + ExpandInt.s(this.x.num) + "- h)")
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengF"
		};
	}
	void updateZugengG() {
		var a = this.a.num;
		Lock.correct = this.S.num == a * a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(20, 50, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(38, 83, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(40, 58, 30, 12, ExpandInt.s(a)),
			Tuple.NewFS(75, 23, 40, 20, "6π"),
			Tuple.NewFS(52, 55, 40, 12, "S"),
			Tuple.NewFS(48, 46, 40, 20, "x"),
			Tuple.NewFS(80, 40, 40, 20, "h"),
			Tuple.NewFS(83, 51, 40, 10, "h"),
			Tuple.NewFS(140, 80, 120, 20, "x = 2π(3-h)"),
			Tuple.NewFS(140, 65, 120, 20, "S = (" + ExpandInt.s(a) + "+h)x/2"),
			Tuple.NewFS(140, 50, 120, 20, " = (" + ExpandInt.s(S.num) + " - h²)π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengG"
		};
	}
	/// <summary>
	/// Lock opens when V equals a³·2/3 with truncation. Example: a = 3 expects 18.
	/// </summary>
	void updateZugengH() {
		var a = this.a.num;
		Lock.correct = this.V.num == a * a * a * 2 / 3;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(20, 50, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(38, 83, 40, 20, ExpandInt.s(a)),
			Tuple.NewFS(75, 23, 40, 20, "6π"),
			Tuple.NewFS(140, 70, 120, 20, "V = 3×3×6π/3"),
			Tuple.NewFS(140, 50, 120, 20, " = " + ExpandInt.s(this.V.num) + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengH"
		};
	}
	/// <summary>
	/// Lock opens when x equals a², the square on the right side of r² + h² = a².
	/// </summary>
	void updateZugengI() {
		var a = this.a.num;
		Lock.correct = this.x.num == a * a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(86, 44, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(60, 47, 80, 15, "h"),
			Tuple.NewFS(81, 62, 40, 15, "r"),
			Tuple.NewFS(145, 60, 80, 20, "r² + h² = 3²"),
			Tuple.NewFS(145, 40, 80, 20, "r² = " + ExpandInt.s(this.x.num) + " - h²")
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengI"
		};
	}
	void updateZugengJ() {
		var a = this.a.num;
		Lock.correct = this.S.num == a * a;
		// compose
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(85, 28, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(60, 55, 80, 15, "S"),
			Tuple.NewFS(81, 62, 40, 15, "r"),
			Tuple.NewFS(60, 40, 80, 15, "h"),
			Tuple.NewFS(145, 60, 80, 20, "S = πr²"),
			Tuple.NewFS(145, 40, 80, 20, "  = (" + ExpandInt.s(this.S.num) + " - h²)π")
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengJ"
		};
	}
	/// <summary>
	/// V = 18·b³, the hemisphere coefficient for radius 3b: (3b)³·2/3.
	/// </summary>
	void configZugengK() {
		this.V.num = this.b.num * this.b.num * this.b.num * 9 * 2;
		var i = new Item();
		i.type = ItemType.figureSemiSphere;
		i.a = this.b.num;
		this.V.item = i;
	}
	/// <summary>
	/// Coefficient 2a³/3, counted only when 3 divides a³. Example: b = 1 sets V = 18, which opens
	/// at a = 3.
	/// </summary>
	void updateZugengK() {
		var a = this.a.num;
		var data = a * a * a;
		var correct = false;
		if(data % 3 == 0 && this.V.num == 2 * data / 3) {
			correct = true;
		}
		this.V.correct = correct;
		if(this.V.item != null) this.V.item.activated = correct;

		var fraction = reduceFraction(2 * data, 3);
		var volume = data % 3 == 0 ? ExpandInt.s(2 * data / 3) : ExpandInt.s(fraction.First) + "/" + ExpandInt.s(fraction.Second);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(85, 30, 40, 15, ExpandInt.s(a)),
			Tuple.NewFS(145, 60, 120, 18, "V = " + ExpandInt.s(a) + "³×π×2/3"),
			Tuple.NewFS(145, 40, 120, 18, "  = " + volume + "π"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleZugengK"
		};
	}
	/// <summary>
	/// The rise is shown as a·b over a run of b, so the slope is a, and Lock opens when c equals a.
	/// </summary>
	void updateTan() {
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a == this.c.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(82, 55, 40, 20, ExpandInt.s(a * b)),
			Tuple.NewFS(50, 15, 40, 20, ExpandInt.s(b)),
			Tuple.NewFS(130, 60, 120, 20, "k = " + ExpandInt.s(a * b) + "/" + ExpandInt.s(b)),
			Tuple.NewFS(130, 40, 120, 20, "  = " + ExpandInt.s(this.c.num)),
		};
		this.board.board.imageIds = new string[] {
			"puzzleTan"
		};
	}

	/// <summary>
	/// Lock opens when a equals x2 − x. The axis labels sit at the grid positions computed from
	/// Coordinate.step and the origin offset.
	/// </summary>
	void updateLinearDeltaX() {
		var x = this.x.num;
		var x2 = this.x2.num;
		var delta = x2 - x;
		var a = this.a.num;
		Lock.correct = a == delta;
		this.board.board.labels = new Tuple<Frame, string>[] { 
			Tuple.NewFS(x * Coordinate.step + Coordinate.x0, 12, 40, 15, ExpandInt.s(x)),
			Tuple.NewFS(x2 * Coordinate.step + Coordinate.x0, 12, 40, 15, ExpandInt.s(x2)),
			Tuple.NewFS(130, 60, 120, 20, "Δx = " + ExpandInt.s(x2) + " - " + ExpandInt.s(x)),
			Tuple.NewFS(130, 40, 120, 20, "  = " + ExpandInt.s(a)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(x, y.num), point(this.x2.num, this.y2.num)
			},
		};
	}

	/// <summary>
	/// Lock opens when a equals y2 − y, with labels placed along the y axis.
	/// </summary>
	void updateLinearDeltaY() {
		var y = this.y.num;
		var y2 = this.y2.num;
		var delta = y2 - y;
		var a = this.a.num;
		Lock.correct = a == delta;
		this.board.board.labels = new Tuple<Frame, string>[] { 
			Tuple.NewFS(22, y * Coordinate.step + Coordinate.y0, 40, 15, ExpandInt.s(y)),
			Tuple.NewFS(22, y2 * Coordinate.step + Coordinate.y0, 40, 15, ExpandInt.s(y2)),
			Tuple.NewFS(130, 60, 120, 20, "Δy = " + ExpandInt.s(y2) + " - " + ExpandInt.s(y)),
			Tuple.NewFS(130, 40, 120, 20, "  = " + ExpandInt.s(a)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(x.num, y), point(this.x2.num, this.y2.num)
			},
		};
	}

	/// <summary>
	/// Both deltas must match: a against x2 − x and b against y2 − y.
	/// </summary>
	void updateLinearDeltaXY() {
		var x = this.x.num;
		var x2 = this.x2.num;
		var deltaX = x2 - x;
		var y = this.y.num;
		var y2 = this.y2.num;
		var deltaY = y2 - y;
		var a = this.a.num;
		var b = this.b.num;
		Lock.correct = a == deltaX && b == deltaY;
		this.board.board.labels = new Tuple<Frame, string>[] { 
			Tuple.NewFS(x * Coordinate.step + Coordinate.x0 + 15, y * Coordinate.step + Coordinate.y0 + 20, 80, 15, "x₁=" + ExpandInt.s(x)),
			Tuple.NewFS(x * Coordinate.step + Coordinate.x0 + 15, y * Coordinate.step + Coordinate.y0 + 5, 80, 15, "y₁=" + ExpandInt.s(y)),
			Tuple.NewFS(x2 * Coordinate.step + Coordinate.x0 + 15, y2 * Coordinate.step + Coordinate.y0 + 20, 80, 15, "x₂=" + ExpandInt.s(x2)),
			Tuple.NewFS(x2 * Coordinate.step + Coordinate.x0 + 15, y2 * Coordinate.step + Coordinate.y0 + 5, 80, 15, "y₂=" + ExpandInt.s(y2)),
			Tuple.NewFS(130, 60, 120, 20, "Δx=x₂-x₁=" + ExpandInt.s(a)),
			Tuple.NewFS(130, 40, 120, 20, "Δy=y₂-y₁=" + ExpandInt.s(b)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(x, y), point(this.x2.num, this.y2.num)
			},
		};
	}

	/// <summary>
	/// Lock opens when the rise divides exactly by the run and the quotient equals k. Example: (1,
	/// 1) to (3, 5) needs k = 2. A slope such as 3/2 cannot be entered as an integer, so that
	/// segment never opens.
	/// </summary>
	void updateLinearSlope() {
		// note slope is not necessary be int, (see unsimplified examples)
		var deltaX = this.x2.num - this.x.num;
		var deltaY = this.y2.num - this.y.num;
		var k = this.k.num;
		Lock.correct = false;
		if(deltaX != 0) {
			if(deltaY % deltaX == 0 && deltaY / deltaX == k) {
				Lock.correct = true;
			}
		} else if(k >= 9999) {
			// A vertical segment has no finite slope; any k of 9999 or more counts as infinite and
			// is shown as ∞.
			Lock.correct = true;
		}
		var kStr = k >= 9999 ? "∞" : ExpandInt.s(k);
		this.board.board.labels = new Tuple<Frame, string>[] { 
			Tuple.NewFS(130, 60, 120, 20, "k = Δy/Δx"),
			Tuple.NewFS(130, 40, 120, 20, "  = " + kStr),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(x.num, y.num), point(this.x2.num, this.y2.num)
			},
		};
	}
	/// <summary>
	/// Fixed answers: slope 1 at x = 0, 0 at x = 2 and −1 at x = 4, one lock each.
	/// </summary>
	void updateSegmentalSlope() {
		this.Lock.correct = this.x.num == 0 && this.k.num == 1;
		this.Lock2.correct = this.x.num == 2 && this.k.num == 0;
		this.Lock3.correct = this.x.num == 4 && this.k.num == -1;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(130, 60, 120, 20, "x = " + ExpandInt.s(this.x.num)),
			Tuple.NewFS(130, 40, 120, 20, "k = " + ExpandInt.s(this.k.num))
		};
		this.board.board.imageIds = new string[] {
			"puzzleSegmentalSlope"
		};
	}
	/// <summary>
	/// Same scheme as updateSegmentalSlope with the signs reversed: −1, 0 and 1.
	/// </summary>
	void updateArcSlope() {
		this.Lock.correct = this.x.num == 0 && this.k.num == -1;
		this.Lock2.correct = this.x.num == 2 && this.k.num == 0;
		this.Lock3.correct = this.x.num == 4 && this.k.num == 1;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(130, 60, 120, 20, "x = " + ExpandInt.s(this.x.num)),
			Tuple.NewFS(130, 40, 120, 20, "k = " + ExpandInt.s(this.k.num))
		};
		this.board.board.imageIds = new string[] {
			"puzzleArcSlope"
		};
	}

	/// <summary>
	/// Same series as updateGeometricProgressionB: the sum is 1/(a − 1). An a of 0 returns without
	/// touching Lock.
	/// </summary>
	void updateLimitA() {
		if(this.a.num == 0) return;
		Lock.correct = this.S.num == this.a.num - 1;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(40, 65, 40, 20, "lim"),
			Tuple.NewFS(40, 50, 40, 15, "x→∞"),
			Tuple.NewFS(115, 65, 160, 20, "(1/" + ExpandInt.s(this.a.num) + "+1/" + ExpandInt.s(this.a.num) + "²+…+1/" + ExpandInt.s(this.a.num) + "ᕽ)"),
			Tuple.NewFS(100, 35, 160, 20, " = 1/" + ExpandInt.s(this.S.num))
		};
	}
	/// <summary>
	/// 1/x vanishes, so the limit is a.
	/// </summary>
	void updateLimitB() {
		Lock.correct = this.b.num == this.a.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(70, 65, 40, 20, "lim"),
			Tuple.NewFS(70, 50, 40, 15, "x→∞"),
			Tuple.NewFS(110, 65, 160, 20, "(" + ExpandInt.s(this.a.num) + " + 1/x)"),
			Tuple.NewFS(100, 35, 160, 20, " = " + ExpandInt.s(this.b.num)),
		};
	}
	void updateLimitC() {
		Lock.correct = this.b.num == this.a.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(55, 65, 40, 20, "lim"),
			Tuple.NewFS(55, 50, 40, 15, "x→∞"),
			Tuple.NewFS(110, 65, 160, 20, "(" + ExpandInt.s(this.a.num) + "+(x+1)/x²)"),
			Tuple.NewFS(100, 35, 160, 20, " = " + ExpandInt.s(this.b.num)),
		};
	}
	/// <summary>
	/// (x² + a·x)/x simplifies to x + a, which tends to a as x tends to 0.
	/// </summary>
	void updateLimitD() {
		Lock.correct = this.b.num == this.a.num;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(65, 65, 40, 20, "lim"),
			Tuple.NewFS(65, 50, 40, 15, "x→0"),
			Tuple.NewFS(110, 65, 160, 20, "(x²+" + this.a.factorStr + "x)/x"),
			Tuple.NewFS(100, 35, 160, 20, " = " + ExpandInt.s(this.b.num)),
		};
	}
	/// <summary>
	/// (x² − 1)/(x − 1) = x + 1, which is 2 at x = 1.
	/// </summary>
	void updateLimitE() {
		Lock.correct = this.a.num == 2;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(57, 65, 40, 20, "lim"),
			Tuple.NewFS(57, 50, 40, 15, "x→1"),
			Tuple.NewFS(110, 65, 160, 20, "(x²-1)/(x-1)"),
			Tuple.NewFS(100, 35, 160, 20, " = " + ExpandInt.s(this.a.num)),
		};
	}
	void updateLimitF() {
		Lock.correct = this.a.num == 1;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(100, 65, 160, 20, "x = 0.9999…"),
			Tuple.NewFS(80, 35, 60, 20, "= lim x"),
			Tuple.NewFS(82, 22, 40, 15, "x→1"),
			Tuple.NewFS(120, 35, 60, 20, "= " + ExpandInt.s(this.a.num)),
		};
	}

	/// <summary>
	/// The derivative of a·x² is 2a·x. Example: a = 3, x = 2 expects k = 12.
	/// </summary>
	void updateQuadraticSlope() {
		Lock.correct = this.k.num == 2 * this.a.num * this.x.num;
		this.board.board.text = "y = " + this.a.factorStr + "x², k = " + ExpandInt.s(2 * this.a.num) + "x\nx = " + ExpandInt.s(this.x.num) + ", k = " + ExpandInt.s(this.k.num);
	}
	/// <summary>
	/// The derivative of a·x³ is 3a·x². Example: a = 1, x = 2 expects k = 12.
	/// </summary>
	void updateCubicSlope() {
		Lock.correct = this.k.num == 3 * this.a.num * this.x.num * this.x.num;
		this.board.board.text = "y = " + this.a.factorStr + "x³, k = " + ExpandInt.s(3 * a.num) + "x²\nx = " + ExpandInt.s(this.x.num) + ", k = " + ExpandInt.s(this.k.num);
	}
	void updateLinearSlopeB() {
		Lock.correct = this.k.num == this.a.num;
		this.board.board.text = "y = " + this.a.factorStr + "x + " + ExpandInt.s(this.b.num) + ", k = " + ExpandInt.s(this.a.num) + "\nx = " + ExpandInt.s(this.x.num) + ", k = " + ExpandInt.s(this.k.num);
	}
	/// <summary>
	/// The slope of a·x³ + b·x² + c·x + d is 3a·x² + 2b·x + c; d does not affect it.
	/// </summary>
	void updateCubicSlopeB() {
		Lock.correct = this.k.num == 3 * this.a.num * this.x.num * this.x.num + 2 * this.b.num * this.x.num + this.c.num;
		this.board.board.text = "y = " + this.a.factorStr + "x³+" + this.b.factorStr + "x²+" + this.c.factorStr + "x+" + ExpandInt.s(this.d.num) + "\nx = " + ExpandInt.s(this.x.num) + ", k = " + ExpandInt.s(this.k.num);
	}
	void updateConstantSlope() {
		Lock.correct = this.k.num == 0;
		this.board.board.text = "y = f(x) = " + ExpandInt.s(this.a.num) + ", k = 0\nx = " + ExpandInt.s(this.x.num) + ", k = " + ExpandInt.s(this.k.num);
	}
	/// <summary>
	/// Converts grid units to board coordinates as origin plus value times Coordinate.step on each
	/// axis. The integer overload exists so int arguments reach the float version.
	/// </summary>
	Vector2 point(int xx, int yy) {
		return point(xx, yy, Coordinate.x0, Coordinate.y0, Coordinate.step);
	}
	Vector2 point(float xx, float yy) {
		return point(xx, yy, Coordinate.x0, Coordinate.y0, Coordinate.step);
	}
	Vector2 point(float xx, float yy, float x00, float y00, float step) {
		return new Vector2(x00 + xx * step, y00 + yy * step);
	}

	/// <summary>
	/// Marks f as the derivative-order selector and gives f a Base of at least 2. x.Base comes from
	/// z, which replaces any baseX set in the constructor.
	/// </summary>
	void configDerivedQuadratic() {
		this.f.isDerivedMarker = true;
		if(this.g.num < 2) {
			this.f.Base = 2;
		} else{
			this.f.Base = this.g.num;
		}
		this.x.Base = this.z.num;
	}
	/// <summary>
	/// The derivative of a·x² is 2a·x, so Lock checks the slope coefficient k against 2a.
	/// </summary>
	void updateDerivedQuadraticLock() {
		var a = this.a.num;
		var k = this.k.num;
		Lock.correct = k == 2 * a;
		this.board.board.text = "y = " + this.a.factorStr + "x²" + "\ny' = k = " + ExpandInt.s(k) + "x";
	}
	/// <summary>
	/// The second derivative of a·x² is the constant 2a.
	/// </summary>
	void updateDerivedQuadraticLockB() {
		var a = this.a.num;
		var k = this.k.num;
		Lock.correct = k == 2 * a;
		this.board.board.text = "y = " + this.a.factorStr + "x²" + "\ny' = " + ExpandInt.s(2 * a) + "x" + "\ny'' = (y')' = " + ExpandInt.s(k);
	}
	/// <summary>
	/// f selects what y holds: 0 gives a·x², 1 gives the first derivative 2a·x, and any other value
	/// gives the second derivative 2a. Example: a = 3, x = 2 gives 12, 12 and 6.
	/// </summary>
	void updateDerivedQuadratic() {
		if(this.f.num == 0) {
			y.num = a.num * x.num * x.num;
		} else if(this.f.num == 1) {
			y.num = 2 * a.num * x.num;
		} else {
			y.num = 2 * a.num;
		}
		var s = string.Empty;
		// The symbol gets no prime at f = 0, one prime at f = 1 and two primes otherwise, matching
		// the three branches above.
		var t = "y" + (this.f.num == 0 ? string.Empty : (this.f.num == 1 ? "'" : "''"));
		if(this.f.num == 0) {
			s += t + " = " + a.factorStr + "x²";
		} else if(this.f.num == 1) {
			s += t + " = " + ExpandInt.s(2 * a.num) + "x";
		} else {
			s += t + " = " + ExpandInt.s(2 * a.num);
		}
		s += "\n x=" + ExpandInt.s(x.num) + ", " + t + "=" + ExpandInt.s(y.num);
		this.board.board.text = s;
	}

	/// <summary>
	/// The second derivative of a·x³ is 6a·x, so Lock checks k against 6a.
	/// </summary>
	void updateDerivedCubicLock() {
		var a = this.a.num;
		var k = this.k.num;
		Lock.correct = k == 6 * a;
		this.board.board.text = "y = " + this.a.factorStr + "x³" + "\ny' = " + ExpandInt.s(3 * a) + "x²" + "\ny'' = (y')' = " + ExpandInt.s(k) + "x";
	}

	void configDerivedCubic() {
		this.f.isDerivedMarker = true;
		if(this.g.num < 2) {
			this.f.Base = 2;
		} else{
			this.f.Base = this.g.num;
		}
		this.x.Base = this.z.num;
	}
	/// <summary>
	/// Same layout as updateDerivedQuadratic for a·x³: 3a·x², then 6a·x. Example: a = 1, x = 2
	/// gives 8, 12 and 12.
	/// </summary>
	void updateDerivedCubic() {
		if(this.f.num == 0) {
			y.num = a.num * x.num * x.num * x.num;
		} else if(this.f.num == 1) {
			y.num = 3 * a.num * x.num * x.num;
		} else {
			y.num = 6 * a.num * x.num;
		}
		var s = string.Empty;
		var t = "y" + (this.f.num == 0 ? string.Empty : (this.f.num == 1 ? "'" : "''"));
		if(this.f.num == 0) {
			s += t + " = " + a.factorStr + "x³";
		} else if(this.f.num == 1) {
			s += t + " = " + ExpandInt.s(3 * a.num) + "x²";
		} else {
			s += t + " = " + ExpandInt.s(6 * a.num) + "x";
		}
		s += "\n x=" + ExpandInt.s(x.num) + ", " + t + "=" + ExpandInt.s(y.num);
		this.board.board.text = s;
	}

	/// <summary>
	/// Attaches an integration Item with area 0 to S. A positive z becomes the Base of both bounds
	/// f and g.
	/// </summary>
	void configIntegration() {
		var i = new Item();
		i.type = ItemType.integration;
		i.S = 0;
		S.item = i;
		if(this.z.num > 0) {
			this.f.Base = this.z.num;
			this.g.Base = this.z.num;
		}
	}
	// a * x + b
	// f     g
	void updateIntegrationLinear() {
		// S = |F(g) − F(f)| with F(x) = a·x²/2 + b·x, where each /2 is integer division. Example:
		// a = 2, b = 1, f = 0, g = 3 gives 9 + 3 − 0 = 12.
		var S = Mathf.Abs(a.num * g.num * g.num / 2 + b.num * g.num - (a.num * f.num * f.num / 2 + b.num * f.num));
		// The area goes into S's Item each update, so the Item follows the bounds the player
		// moves.
		if(this.S.item != null) {
			this.S.item.S = S;
		}
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(140, 50, 120, 20, "S = " + ExpandInt.s(S)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		// calc
		var x1 = -1;
		// The line is drawn from x = −1 up to at most y = 6, which is taken as the top of the grid
		// here.
		var y1 = 6;
		var y1_ = a.num * x1 + b.num;
		var x2 = 6;
		var y2 = a.num * x2 + b.num;
		if(y2 > 6) {
			// force as 6
			y2 = 6;
			// Clips the right end to y = 6 by solving a·x + b = 6 with integer division. Example:
			// a = 2, b = 0 gives x2 = 3.
			x2 = (y2 - b.num) / a.num;
		}
		// The two vertical bound lines reuse x1 and y1 as their lower and upper y values, −1 and
		// 6.
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(x1, y1_), point(x2, y2)
			},
			new Vector2[] {
				point(f.num, x1), point(f.num, y1)
			},
			new Vector2[] {
				point(g.num, x1), point(g.num, y1)
			},
		};
	}
	/// <summary>
	/// Computes the same area formula as updateIntegrationLinear once, from the construction-time
	/// values, and fixes it in a new Item.
	/// </summary>
	void configIntegrationLinearDoor() {
		var S = Mathf.Abs(a.num * g.num * g.num / 2 + b.num * g.num - (a.num * f.num * f.num / 2 + b.num * f.num));
		var i = new Item();
		i.type = ItemType.integration;
		i.S = S;
		this.S.item = i;
	}

	/// <summary>
	/// Right-endpoint sum for y = x on [0, 4]: a and b are forced to 4, and n bars of width 4/n
	/// have heights at their right edges. The sum is (4/n)²·n(n + 1)/2 = 8(1 + 1/n), giving 16, 12,
	/// 10, 9, 8.5 and 8.25 for n = 1, 2, 4, 8, 16 and 32.
	/// </summary>
	void updateStair() {
		this.a.num = 4;
		this.b.num = 4;
		Lock.correct = false;
		// Only these six n values set a formula and a possible pass. Any other n leaves Lock false
		// and the labels from the previous update.
		if(this.n.num == 1) {
			Lock.correct = this.S.num == 16;
			this.board.board.labels = new Tuple<Frame, string>[] {
				Tuple.NewFS(140, 50, 120, 20, "S = 4×4 = " + ExpandInt.s(this.S.num))
			};
		} else if(this.n.num == 2) {
			Lock.correct = this.S.num == 12;
			this.board.board.labels = new Tuple<Frame, string>[] {
				Tuple.NewFS(140, 60, 120, 20, "S = 2×2+4×2"),
				Tuple.NewFS(140, 40, 120, 20, "= " + ExpandInt.s(this.S.num)),
			};
		} else if(this.n.num == 4) {
			Lock.correct = this.S.num == 10;
			this.board.board.labels = new Tuple<Frame, string>[] {
				Tuple.NewFS(140, 60, 120, 20, "S = 1+2+3+4"),
				Tuple.NewFS(140, 40, 120, 20, "= " + ExpandInt.s(this.S.num)),
			};
		} else if(this.n.num == 8) {
			Lock.correct = this.S.num == 9;
			this.board.board.labels = new Tuple<Frame, string>[] {
				Tuple.NewFS(140, 80, 120, 15, "S = 1/4+2/4+"),
				Tuple.NewFS(140, 65, 120, 15, "+…+8/4"),
				Tuple.NewFS(140, 50, 120, 15, "=1/4×(1+2+…+8)"),
				Tuple.NewFS(140, 35, 120, 15, "=1/4×(8×(8+1))/2"),
				Tuple.NewFS(140, 20, 120, 15, "= " + ExpandInt.s(this.S.num)),
			};
		} else if(this.n.num == 16) {
			// 8.5 is entered as whole part S and tenths i; 8.25 below uses i and j for two decimal
			// digits.
			Lock.correct = this.S.num == 8 && this.i.num == 5;
			this.board.board.labels = new Tuple<Frame, string>[] {
				Tuple.NewFS(140, 80, 120, 15, "S = 1/16+2/16+"),
				Tuple.NewFS(140, 65, 120, 15, "+…+16/16"),
				Tuple.NewFS(140, 50, 120, 15, "=1/16×(1+2+…+16)"),
				Tuple.NewFS(140, 35, 120, 15, "=1/16×(16×17)/2"),
				Tuple.NewFS(140, 20, 120, 15, "= " + ExpandInt.s(this.S.num) + "." + ExpandInt.s(this.i.num)),
			};
		} else if(this.n.num == 32) {
			Lock.correct = this.S.num == 8 && this.i.num == 2 && this.j.num == 5;
			this.board.board.labels = new Tuple<Frame, string>[] {
				Tuple.NewFS(140, 80, 120, 15, "S = 1/64+2/64+"),
				Tuple.NewFS(140, 65, 120, 15, "+…+32/64"),
				Tuple.NewFS(140, 50, 120, 15, "=1/64×(1+2+…+32)"),
				Tuple.NewFS(140, 35, 120, 15, "=1/64×(32×33)/2"),
				Tuple.NewFS(140, 20, 120, 15, "= " + ExpandInt.s(this.S.num) + "." + ExpandInt.s(this.i.num) + ExpandInt.s(this.j.num)),
			};
		}

		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		var s = new List<Vector2[]>();
		var wid = 1f * this.a.num / this.n.num;
		// With a and b both 4 the height factor is 1, so each bar's height equals its right edge.
		// Example: n = 2 gives bars of height 2 and 4 and area 4 + 8 = 12.
		var hei = 1f * this.b.num / this.a.num;
		for(int i = 0; i <= this.n.num - 1; i ++) {
			var centerX = (i + 0.5f) * wid;
			var rightX = (i + 1) * wid;
			var barHeight = rightX * hei;
			var centerY = barHeight * 0.5f;
			var wid2 = 1f * wid * Coordinate.step;
			var hei2 = 1f * barHeight * Coordinate.step;
			var center = point(centerX, centerY);
			// Each bar is a closed five-point outline, with the first corner repeated at the end.
			s.Add(new Vector2[] {
				new Vector2(center.x - wid2 * 0.5f, center.y - hei2 * 0.5f),
				new Vector2(center.x - wid2 * 0.5f, center.y + hei2 * 0.5f),
				new Vector2(center.x + wid2 * 0.5f, center.y + hei2 * 0.5f),
				new Vector2(center.x + wid2 * 0.5f, center.y - hei2 * 0.5f),
				new Vector2(center.x - wid2 * 0.5f, center.y - hei2 * 0.5f)
			});
		}
		this.board.board.paths = s.ToArray();
	}
	/// <summary>
	/// Fixed answer: the stair sums tend to 8.
	/// </summary>
	void updateStairLimit() {
		Lock.correct = this.S.num == 8;
		this.board.board.text = "S₁, S₂, S₃, … = \n16, 12, 10, 9, 8.5, 8.25…\nlim S = " + ExpandInt.s(this.S.num) + "\n";
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(105, 35, 40, 15, "n"),
			Tuple.NewFS(82, 30, 40, 15, "n→∞"),
		};
	}
	void updateStairTriangle() {
		Lock.correct = this.S.num == 8;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(130, 50, 120, 20, "S = " + ExpandInt.s(this.S.num)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(0, 0), point(4, 0), point(4, 4)
			},
		};
	}
	/// <summary>
	/// Lock opens when k is 1, the slope of the line y = x drawn from −0.5 to 5.5.
	/// </summary>
	void updateStairB() {
		Lock.correct = this.k.num == 1;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(140, 50, 120, 20, "y = " + this.k.factorStr + "x"),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(-0.5f, -0.5f), point(5.5f, 5.5f)
			},
		};
	}
	/// <summary>
	/// n steps of width a span 4, so a = 4/n; Lock checks that the numerator b is 4.
	/// </summary>
	void updateStairC() {
		Lock.correct = this.b.num == 4;
		var pa = point(0.9f, -0.7f);
		var pb = point(1.8f, -0.7f);
		var pc = point(2.85f, -0.5f);
		var pd = point(4f, -0.7f);
		var pe = point(4f, 0.7f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x, pa.y, 40, 13, "a"),
			Tuple.NewFS(pb.x, pb.y, 40, 13, "2a"),
			Tuple.NewFS(pc.x, pc.y, 40, 15, "…"),
			Tuple.NewFS(pd.x, pd.y, 60, 13, "na"),
			Tuple.NewFS(pe.x, pe.y, 60, 15, "4"),
			Tuple.NewFS(140, 60, 120, 20, "na = 4"),
			Tuple.NewFS(140, 40, 120, 20, "a = " + ExpandInt.s(this.b.num) + "/n"),
		};
		this.board.board.imageIds = new string[] {
			"coordinatesWithoutLabel"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(-0.5f, -0.5f), point(5.5f, 5.5f)
			},
			new Vector2[] {
				point(0.9f, 0), point(0.9f, 0.2f)
			},
			new Vector2[] {
				point(1.8f, 0), point(1.8f, 0.2f)
			},
			new Vector2[] {
				point(4, 0), point(4, 0.2f)
			}
		};
	}
	/// <summary>
	/// Each height equals its x position on y = x, so the second step is 2a; Lock checks y2 against
	/// 2.
	/// </summary>
	void updateStairD() {
		Lock.correct = this.y2.num == 2;
		var pa = point(0.9f, -0.7f);
		var pb = point(1.8f, -0.7f);
		var pc = point(2.85f, -0.5f);
		var pd = point(4f, -0.7f);
		var pe = point(-0.7f, 0.9f);
		var pf = point(-0.7f, 1.8f);
		var pg = point(-0.85f, 4f);
		var ph = point(-0.4f, 3.7f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x, pa.y, 40, 13, "a"),
			Tuple.NewFS(pb.x, pb.y, 40, 13, "2a"),
			Tuple.NewFS(pc.x, pc.y, 40, 15, "…"),
			Tuple.NewFS(pd.x, pd.y, 60, 13, "na"),
			Tuple.NewFS(pe.x, pe.y, 60, 15, "y₁"),
			Tuple.NewFS(pf.x, pf.y, 60, 15, "y₂"),
			Tuple.NewFS(pg.x, pg.y, 60, 15, "y"),
			Tuple.NewFS(ph.x, ph.y, 60, 12, "n"),

			Tuple.NewFS(140, 70, 120, 20, "y₁ = a "),
			Tuple.NewFS(140, 50, 120, 20, "y₂ = " + ExpandInt.s(this.y2.num) + "a"),
			Tuple.NewFS(140, 40, 120, 20, "  …   "),
			Tuple.NewFS(140, 25, 120, 20, "y  = na"),
			Tuple.NewFS(128, 22, 120, 15, "n"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleStairD"
		};
	}
	/// <summary>
	/// The second square has area 2a²; Lock checks that S is 2.
	/// </summary>
	void updateStairE() {
		Lock.correct = this.S.num == 2;
		var pa = point(0.45f, 0.45f);
		var pb = point(1.35f, 0.9f);
		var pc = point(3.55f, 2f);
		var pd = point(2.5f, 1f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x - 0.5f, pa.y, 40, 12, "S₁"),
			Tuple.NewFS(pb.x - 0.5f, pb.y, 40, 12, "S₂"),
			Tuple.NewFS(pc.x - 1, pc.y, 40, 12, "S"),
			Tuple.NewFS(pc.x + 2, pc.y - 3, 40, 10, "n"),
			Tuple.NewFS(pd.x, pd.y, 40, 20, "…"),

			Tuple.NewFS(140, 70, 120, 20, "S₁ = a²"),
			Tuple.NewFS(140, 50, 120, 20, "S₂ = " + ExpandInt.s(this.S.num) + "a²"),
			Tuple.NewFS(140, 40, 120, 20, "  …   "),
			Tuple.NewFS(140, 25, 120, 20, "S  = na²"),
			Tuple.NewFS(128, 22, 120, 15, "n"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleStairE"
		};
	}
	/// <summary>
	/// a²·n(n + 1)/2 with a = 4/n gives 8(1 + 1/n); Lock checks the factor 8.
	/// </summary>
	void updateStairF() {
		Lock.correct = this.S.num == 8;
		var pa = point(0.45f, 0.45f);
		var pb = point(1.35f, 0.9f);
		var pc = point(3.55f, 2f);
		var pd = point(2.5f, 1f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x - 0.5f, pa.y, 40, 12, "S₁"),
			Tuple.NewFS(pb.x - 0.5f, pb.y, 40, 12, "S₂"),
			Tuple.NewFS(pc.x - 1, pc.y, 40, 12, "S"),
			Tuple.NewFS(pc.x + 2, pc.y - 3, 40, 10, "n"),
			Tuple.NewFS(pd.x, pd.y, 40, 20, "…"),

			Tuple.NewFS(140, 80, 120, 16, "S₁+S₂+…S "),
			Tuple.NewFS(140 + 28, 80 - 3, 40, 12, "n"),
			Tuple.NewFS(140, 60, 120, 16, "= a²(1+2+…+n)"),
			Tuple.NewFS(140, 40, 120, 16, "= (4/n)²×n(n+1)/2"),
			Tuple.NewFS(140, 20, 120, 16, "= " + ExpandInt.s(this.S.num) + "×(1+1/n)")
		};
		this.board.board.imageIds = new string[] {
			"puzzleStairE"
		};
	}
	/// <summary>
	/// The limit of 8(1 + 1/n) is 8.
	/// </summary>
	void updateStairG() {
		Lock.correct = this.S.num == 8;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(140 - 2, 80, 120, 16, "S = lim(S₁+S₂+…S  )"),
			Tuple.NewFS(140 + 42, 80 - 3, 40, 12, "n"),
			Tuple.NewFS(140 - 20, 80 - 12, 40, 15, "n→∞"),
			Tuple.NewFS(140, 50, 120, 16, "= lim(8×(1+1/n))"),
			Tuple.NewFS(140 - 20, 50 - 12, 40, 15, "n→∞"),
			Tuple.NewFS(140, 20, 120, 16, "= " + ExpandInt.s(this.S.num))
		};
		this.board.board.imageIds = new string[] {
			"puzzleStairG"
		};
	}
	/// <summary>
	/// 3² is written as 3 + 3 + 3, so the missing term is 3.
	/// </summary>
	void updateSquareSum() {
		Lock.correct = this.c.num == 3;
		this.board.board.text = "T=1²+2²+3²\n=1+2+2+3+3+" + ExpandInt.s(this.c.num);
	}
	void updateSquareSumB() {
		Lock.correct = this.c.num == 1;
		this.board.board.text = "T\n=1+(2+2)+(3+3+3)\n=3+(3+2)+(3+2+1)\n=3+(2+3)+(" + ExpandInt.s(this.c.num) + "+2+3)";
	}
	void updateSquareSumC() {
		Lock.correct = this.c.num == 2;
		this.board.board.text = "3T\n=7+(7+7)+(7+7+7)\n=7×(1+" + ExpandInt.s(this.c.num) + "+3)";
	}
	void updateSquareSumD() {
		Lock.correct = this.c.num == 7;
		this.board.board.text = "T\n=" + ExpandInt.s(this.c.num) + "/3×(1+2+3)";
	}
	/// <summary>
	/// The closed form of 1² + ... + n² has denominator 6.
	/// </summary>
	void updateSquareSumE() {
		Lock.correct = this.c.num == 6;
		this.board.board.text = "1²+2²+…+n²\n=(2n+1)/3×(1+2+…n)\n=(2n+1)/3×(n(n+1)/2)\n=n(n+1)(2n+1)/" + ExpandInt.s(this.c.num);
	}
	/// <summary>
	/// Lock opens at exponent 2. Superscripts come from the table, and values of 10 or more fall
	/// back to ².
	/// </summary>
	void updateQuadraticStair() {
		Lock.correct = this.a.num == 2;
		var numberLabel = new string[] {
			"⁰", "¹", "²", "³", "⁴", "⁵", "⁶", "⁷", "⁸", "⁹"
		};
		var numberLabelStr = "²";
		if(numberLabel.Length > this.a.num) {
			numberLabelStr = numberLabel[this.a.num];
		}
		var px = point(4f, -0.7f);
		var py = point(-0.7f, 4f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(px.x, px.y, 40, 15, "4"),
			Tuple.NewFS(py.x, py.y, 40, 15, "4"),
			Tuple.NewFS(135, 50, 120, 20, "y = x" + numberLabelStr + "/4"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleQuadraticStair"
		};
	}
	/// <summary>
	/// At x = 2a, y = (2a)²/4 = 4·a²/4, so the factor is 4.
	/// </summary>
	void updateQuadraticStairB() {
		Lock.correct = this.a.num == 4;
		var pa = point(0.9f, -0.7f);
		var pb = point(1.8f, -0.7f);
		var pc = point(2.85f, -0.5f);
		var pd = point(4f, -0.7f);
		var pe = point(-0.7f, 0.2025f);
		var pf = point(-0.7f, 0.81f);
		var pg = point(-0.85f, 4f);
		var ph = point(-0.4f, 3.7f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x, pa.y, 40, 13, "a"),
			Tuple.NewFS(pb.x, pb.y, 40, 13, "2a"),
			Tuple.NewFS(pc.x, pc.y, 40, 15, "…"),
			Tuple.NewFS(pd.x, pd.y, 60, 13, "na"),
			Tuple.NewFS(pe.x, pe.y, 60, 15, "y₁"),
			Tuple.NewFS(pf.x, pf.y, 60, 15, "y₂"),
			Tuple.NewFS(pg.x, pg.y, 60, 15, "y"),
			Tuple.NewFS(ph.x, ph.y, 60, 12, "n"),

			Tuple.NewFS(140, 70, 120, 20, "y₁ = a²/4 "),
			Tuple.NewFS(140, 50, 120, 20, "y₂ = " + ExpandInt.s(this.a.num) + "a²/4"),
			Tuple.NewFS(140, 40, 120, 20, "  …   "),
			Tuple.NewFS(140, 25, 120, 20, "y  = (na)²/4"),
			Tuple.NewFS(115, 22, 120, 15, "n"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleQuadraticStairB"
		};
	}
	/// <summary>
	/// (4/n)³/4 = 16/n³, so Lock checks S against 16.
	/// </summary>
	void updateQuadraticStairC() {
		Lock.correct = this.S.num == 16;
		var pd = point(2.5f, 1f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pd.x, pd.y, 40, 20, "…"),

			Tuple.NewFS(140, 80, 120, 16, "S₁+S₂+…S "),
			Tuple.NewFS(140 + 28, 80 - 3, 40, 12, "n"),
			Tuple.NewFS(140, 60, 120, 14, "=a³/4×(1²+2²+…+n²)"),
			Tuple.NewFS(140 - 5, 40, 120, 13, "=(4/n)³/4×n(n+1)(2n+1)/6"),
			Tuple.NewFS(140, 20, 120, 13, "=" + ExpandInt.s(this.S.num) + "/n³×(2n³+3n²+n)/6"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleQuadraticStairC"
		};
	}
	/// <summary>
	/// 16·(2n³ + 3n² + n)/(6n³) tends to 16·2/6 = 16/3, so the denominator is 3.
	/// </summary>
	void updateQuadraticStairD() {
		Lock.correct = this.S.num == 3;
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(140 - 2, 80, 120, 16, "S = lim(S₁+S₂+…S  )"),
			Tuple.NewFS(140 + 42, 80 - 3, 40, 12, "n"),
			Tuple.NewFS(140 - 25, 80 - 12, 40, 15, "n→∞"),
			Tuple.NewFS(140 - 8, 50, 150, 13, "=lim(16×(2n³+3n²+n)/(6n³))"),
			Tuple.NewFS(140 - 55, 50 - 8, 40, 12, "n→∞"),
			Tuple.NewFS(140, 20, 120, 16, "= 16/" + ExpandInt.s(this.S.num))
		};
		this.board.board.imageIds = new string[] {
			"puzzleQuadraticStairD"
		};
	}
	/// <summary>
	/// The derivative of a·x plus any constant is a, so the antiderivative coefficient b must equal
	/// a.
	/// </summary>
	void updateOriginal() {
		Lock.correct = this.a.num == this.b.num;
		this.board.board.text = "F(x)=" + this.a.factorStr + "x+1 ⇒ f(x)=" + ExpandInt.s(this.a.num) + "\n";
		this.board.board.text += "F(x)=" + this.a.factorStr + "x-0.5 ⇒ f(x)=" + ExpandInt.s(this.a.num) + "\n";
		this.board.board.text += "F(x)=" + this.a.factorStr + "x+√2 ⇒ f(x)=" + ExpandInt.s(this.a.num) + "\n";
		this.board.board.text += "f(x)=" + ExpandInt.s(this.a.num) + " ⇒ F(x)=" + this.b.factorStr + "x+C ";
	}
	/// <summary>
	/// The board shows the derivative 2a·x; the antiderivative of 2a·x is a·x², so b must equal a.
	/// </summary>
	void updateOriginalB() {
		Lock.correct = this.a.num == this.b.num;
		this.board.board.text = "F(x)=" + this.a.factorStr + "x²+1 ⇒ f(x)=" + ExpandInt.s(2 * this.a.num) + "x\n";
		this.board.board.text += "F(x)=" + this.a.factorStr + "x²-0.5 ⇒ f(x)=" + ExpandInt.s(2 * this.a.num) + "x\n";
		this.board.board.text += "F(x)=" + this.a.factorStr + "x²+√2 ⇒ f(x)=" + ExpandInt.s(2 * this.a.num) + "x\n";
		this.board.board.text += "f(x)=" + ExpandInt.s(2 * this.a.num) + "x ⇒ F(x)=" + ExpandInt.s(this.b.num) + "x²+C ";
	}
	/// <summary>
	/// The derivative of a·x³ is 3a·x², so the cubic coefficient b must equal a.
	/// </summary>
	void updateOriginalC() {
		Lock.correct = this.a.num == this.b.num;
		this.board.board.text = "F(x)=" + this.a.factorStr + "x³+1 ⇒ f(x)=" + ExpandInt.s(3 * this.a.num) + "x²\n";
		this.board.board.text += "F(x)=" + this.a.factorStr + "x³-0.5 ⇒ f(x)=" + ExpandInt.s(3 * this.a.num) + "x²\n";
		this.board.board.text += "F(x)=" + this.a.factorStr + "x³+√2 ⇒ f(x)=" + ExpandInt.s(3 * this.a.num) + "x²\n";
		this.board.board.text += "f(x)=" + ExpandInt.s(3 * this.a.num) + "x² ⇒ F(x)=" + ExpandInt.s(this.b.num) + "x³+C ";
	}
	/// <summary>
	/// Area under the constant a between c and d: |d − c|·a. Example: a = 2, c = 1, d = 4 expects
	/// 6.
	/// </summary>
	void updateIntegrationArea() {
		Lock.correct = this.S.num == Mathf.Abs(this.d.num - this.c.num) * this.a.num;
		var pa = point(c.num, -0.7f);
		var pb = point(d.num, -0.7f);
		var pc = point((c.num + d.num) * 0.5f, a.num * 0.5f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x, pa.y, 40, 16, ExpandInt.s(c.num)),
			Tuple.NewFS(pb.x, pb.y, 40, 16, ExpandInt.s(d.num)),
			Tuple.NewFS(pc.x, pc.y, 40, 18, "S"),

			Tuple.NewFS(140, 80, 120, 16, "f(x) = " + ExpandInt.s(a.num)),
			Tuple.NewFS(140, 60, 120, 16, "F(x) = " + a.factorStr + "x+C"),
			Tuple.NewFS(140, 40, 120, 16, "S = F(" + ExpandInt.s(d.num) + ") - F(" + ExpandInt.s(c.num) + ")"),
			Tuple.NewFS(140, 20, 120, 16, "= " + ExpandInt.s(a.num * d.num) + "-" + ExpandInt.s(a.num * c.num) + " = " + ExpandInt.s(this.S.num)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(-0.5f, a.num), point(5.5f, a.num)
			},
			new Vector2[] {
				point(c.num, 0), point(c.num, 6)
			},
			new Vector2[] {
				point(d.num, 0), point(d.num, 6)
			},
		};
	}
	void updateIntegrationAreaB() {
		// Area under y = x is |d² − c²|/2 with integer division. Example: c = 1, d = 3 expects 4.
		Lock.correct = this.S.num == Mathf.Abs(this.d.num * this.d.num - this.c.num * this.c.num) / 2;
		var pa = point(c.num, -0.7f);
		var pb = point(d.num, -0.7f);
		var pc = point((c.num + d.num) * 0.5f, d.num / 3f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x, pa.y, 40, 16, ExpandInt.s(c.num)),
			Tuple.NewFS(pb.x, pb.y, 40, 16, ExpandInt.s(d.num)),
			Tuple.NewFS(pc.x, pc.y, 40, 18, "S"),

			Tuple.NewFS(140, 80, 120, 16, "f(x) = x"),
			Tuple.NewFS(140, 60, 120, 16, "F(x) = x²/2+C"),
			Tuple.NewFS(140, 40, 120, 16, "S = F(" + ExpandInt.s(d.num) + ") - F(" + ExpandInt.s(c.num) + ")"),
			Tuple.NewFS(140, 20, 120, 16, "= " + ExpandInt.s(d.num * d.num) + "/2-" + ExpandInt.s(c.num * c.num) + "/2 = " + ExpandInt.s(this.S.num)),
		};
		this.board.board.imageIds = new string[] {
			"coordinates"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(-0.5f, -0.5f), point(5.5f, 5.5f)
			},
			new Vector2[] {
				point(c.num, 0), point(c.num, 6)
			},
			new Vector2[] {
				point(d.num, 0), point(d.num, 6)
			},
		};
	}
	/// <summary>
	/// Area under x²/4 is |d³ − c³|/12, and S holds the numerator over 12. Example: c = 0, d = 2
	/// expects 8, shown as 8/12.
	/// </summary>
	void updateIntegrationAreaC() {
		Lock.correct = this.S.num == Mathf.Abs(this.d.num * this.d.num * this.d.num - this.c.num * this.c.num * this.c.num);
		var pa = point(c.num, -0.7f);
		var pb = point(d.num, -0.7f);
		var pc = point((c.num + d.num) * 0.5f, d.num / 3f);
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(pa.x, pa.y, 40, 16, ExpandInt.s(c.num)),
			Tuple.NewFS(pb.x, pb.y, 40, 16, ExpandInt.s(d.num)),
			Tuple.NewFS(pc.x, pc.y, 40, 18, "S"),

			Tuple.NewFS(140, 80, 120, 16, "f(x) = x²/4"),
			Tuple.NewFS(140, 60, 120, 16, "F(x) = x³/12+C"),
			Tuple.NewFS(140, 40, 120, 16, "S = F(" + ExpandInt.s(d.num) + ") - F(" + ExpandInt.s(c.num) + ")"),
			Tuple.NewFS(140, 20, 120, 16, "  = " + ExpandInt.s(S.num) + "/12"),
		};
		this.board.board.imageIds = new string[] {
			"puzzleIntegrationAreaC"
		};
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(c.num, 0), point(c.num, 6)
			},
			new Vector2[] {
				point(d.num, 0), point(d.num, 6)
			},
		};
	}

	/// <summary>
	/// V picks the curve: 0 gives x²/4, 1 gives −x²/4 + 4, and anything else gives x²/9 + 2. In
	/// each case f(x) = a·x²/c + b, and the branch overwrites a, b and c every call.
	/// </summary>
	void updateIntegrationQuadratic() {
		if(this.V.num == 0) {
			this.a.num = 1; this.c.num = 4; this.b.num = 0;
		} else if(this.V.num == 1) {
			this.a.num = -1; this.c.num = 4; this.b.num = 4;
		} else {
			this.a.num = 1; this.c.num = 9; this.b.num = 2;
		}
		// Multiplies the antiderivative a·x³/(3c) + b·x by 3c to stay in integers: 3c·F(x) = a·x³
		// + 3c·b·x. The area is then this difference over 3c.
		var S = Mathf.Abs(
				a.num * g.num * g.num * g.num + 3 * c.num * b.num * g.num
				-
				(a.num * f.num * f.num * f.num + 3 * c.num * b.num * f.num)
		);
		var S2 = 3 * c.num;
		// Example: V = 0 on [0, 2] gives 8 over 12, which reduces to 2/3 and is stored in the S
		// Item's S and denominatorS.
		var fraction = reduceFraction(S, S2);
		if(this.S.item != null) {
			this.S.item.S = fraction.First;
		}
		if(this.S.item != null) {
			this.S.item.denominatorS = fraction.Second;
		}
		// compose
		var f1 = V.num == 0 ? "x²/4" : V.num == 1 ? "-x²/4+4" : "x²/9+2";
		var F1 = V.num == 0 ? "x³/12+C" : V.num == 1 ? "-x³/12+4x+C" : "x³/27+2x+C";
		// The denominator is 3c, never zero, so the fraction form is shown; a zero area is written
		// as "0".
		var Sv = fraction.Second == 0 ? ExpandInt.s(fraction.First) : ExpandInt.s(fraction.First) + "/" + ExpandInt.s(fraction.Second);
		if(fraction.First == 0) {
			Sv = "0";
		}
		// The F labels put the larger bound first, matching the absolute value taken above.
		this.board.board.labels = new Tuple<Frame, string>[] {
			Tuple.NewFS(135, 80, 120, 18, "f(x) = " + f1),
			Tuple.NewFS(135, 60, 120, 18, "F(x) = " + F1),
			Tuple.NewFS(130, 40, 120, 17, "S = F(" + ExpandInt.s(Mathf.Max(this.g.num, this.f.num)) + ")) - F(" + ExpandInt.s(Mathf.Min(this.g.num, this.f.num)) + "))"),
			Tuple.NewFS(135, 20, 120, 18, " = " + Sv),
		};
		// Each curve has its own picture.
		if(this.V.num == 0) {
			this.board.board.imageIds = new string[] {
				"puzzleIntegrationQuadratic"
			};
		} else if(this.V.num == 1) {
			this.board.board.imageIds = new string[] {
				"puzzleIntegrationQuadraticB"
			};
		} else {
			this.board.board.imageIds = new string[] {
				"puzzleIntegrationQuadraticC"
			};
		}
		this.board.board.paths = new Vector2[][] {
			new Vector2[] {
				point(f.num, -1), point(f.num, 6)
			},
			new Vector2[] {
				point(g.num, -1), point(g.num, 6)
			},
		};
	}

	/// <summary>
	/// The same curve choice and area as updateIntegrationQuadratic, computed once at construction
	/// and fixed in a new Item.
	/// </summary>
	void configIntegrationQuadraticDoor() {
		if(this.V.num == 0) {
			this.a.num = 1; this.c.num = 4; this.b.num = 0;
		} else if(this.V.num == 1) {
			this.a.num = -1; this.c.num = 4; this.b.num = 4;
		} else {
			this.a.num = 1; this.c.num = 9; this.b.num = 2;
		}
		var S = Mathf.Abs(
				a.num * g.num * g.num * g.num + 3 * c.num * b.num * g.num
				-
				(a.num * f.num * f.num * f.num + 3 * c.num * b.num * f.num)
		);
		var S2 = 3 * c.num;
		var fraction = reduceFraction(S, S2);
		var i = new Item();
		i.type = ItemType.integration;
		i.S = fraction.First;
		i.denominatorS = fraction.Second;
		this.S.item = i;
	}

	/// <summary>
	/// Divides both values by their greatest common divisor, found by trying each candidate from
	/// the smaller value down to 1; the first that divides both is the greatest. Example: 8 and 12
	/// tries 8, 7, 6 and 5, then 4, giving 2/3.
	/// </summary>
	Tuple<int, int> reduceFraction(int nn, int dd) {
		// A zero in either value returns the pair unchanged, so 0 and 12 stay as 0/12.
		if(Mathf.Min(nn, dd) == 0){
			return new Tuple<int, int>(nn, dd);
		}
		var m = Mathf.Min(nn, dd);
		// With both values positive, the loop always returns, at j = 1 at the latest. If the
		// smaller value is negative, the loop body never runs and the pair comes back unreduced.
		for(int i = 1; i <= m; i ++) {
			var j = m + 1 - i;
			if(nn % j == 0 && dd % j == 0) {
				return new Tuple<int, int>(nn / j, dd / j);
			}
		}
		return new Tuple<int, int>(nn, dd);
	}
}
