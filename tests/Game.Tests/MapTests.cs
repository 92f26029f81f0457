/*
 * Exercises the hole map in-process: columns of points scrolled by ActualizeNoTime in world units,
 * and step patterns queued with ExecuterMapPattern that shape the newest, topmost point.
 * DynamicMap builds wall rows from those points, and CollisionMngr tests circles against the
 * walls. NewMap builds its object inactive, sets points to 10, and only then activates it. With
 * walls it also gives the dynamic map its material and wall atlas, then initialises it and brings
 * it up to date before any test scrolls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The hole map, the wall mesh built from it and the wall collisions.
public class MapTests {
	static HoleMapStep Step(int[] paths, float width, int steps) {
		HoleMapStep s = new HoleMapStep();
		s.paths = paths;
		// All four paths get the same width.
		s.widths = new float[] { width, width, width, width };
		s.cant = paths.Length;
		s.steps = steps;
		return s;
	}

	static HoleMap NewMap(bool withWalls) {
		Engine.Reset();
		GameObject go = new GameObject("map");
		// Built inactive so points and the wall setup are in place before Unity runs the
		// components' Awake.
		go.SetActive(false);
		HoleMap map = go.AddComponent<HoleMap>();
		map.points = 10;
		if (withWalls) {
			DynamicMap dm = go.AddComponent<DynamicMap>();
			dm.material = new Material(Shader.Find("Unlit"));
			dm.material.mainTexture = new Texture2D(256, 128);
			dm.frames = Resources.Load("Map/WallAtlas", typeof(TextAsset)) as TextAsset;
		}
		go.SetActive(true);
		if (withWalls) {
			map.DMap = GameDependencies.dynamicMap;
			map.DMap.Init();
			map.DMap.Actualize();
		}
		return map;
	}

	[Fact]
	public void ScrollAddsOnePointPerStepAndKeepsPosInRange() {
		HoleMap map = NewMap(false);
		HoleMapStepPattern p = new HoleMapStepPattern();
		p.intermediateSteps = 0;
		// There are 40 one-point steps whose widths grow by 2: 100, 102, 104 and so on.
		for (int i = 0; i < 40; i++) p.steps.Add(Step(new int[] { 1, 0, 0, 0 }, 100 + 2 * i, 1));
		map.ExecuterMapPattern(p);
		HoleMapColumn col = map.columns[0];
		// One step of scroll brings in the first pattern point, 100 wide, with pos at 0.
		map.ActualizeNoTime(HoleMap.step);
		Assert.Equal(0f, map.pos);
		Assert.Equal(100f, col.geoWidthsLeft[map.points - 1] * 2f, 2);
		float scrolled = 0f;
		for (int i = 0; i < 60; i++) {
			map.ActualizeNoTime(37f);
			scrolled += 37f;
			// One point comes from the first step plus one for each whole step scrolled. After 2.5
			// steps, 3 points have been added, the top width is 104 and pos is −0.5 step.
			int added = 1 + (int)(scrolled / HoleMap.step);
			// pos stays above −step and at most 0, being minus the scroll left over since the last
			// point.
			Assert.InRange(map.pos, -HoleMap.step + 0.001f, 0f);
			Assert.Equal(scrolled % HoleMap.step, -map.pos, 2);
			Assert.Equal(100 + 2 * (added - 1), col.geoWidthsLeft[map.points - 1] * 2f, 2);
		}
	}

	[Fact]
	public void PatternShapesNextPointsAndRaisesCallbacksInOrder() {
		HoleMap map = NewMap(false);
		List<string> calls = new List<string>();
		map.OnPatternStartedCallback += delegate { calls.Add("start"); };
		map.OnPatternEndedCallback += delegate { calls.Add("end"); };
		map.OnPatternEndedNoNullCallback += delegate { calls.Add("endNoNull"); };
		HoleMapStepPattern p = new HoleMapStepPattern();
		p.intermediateSteps = 1;
		p.steps.Add(Step(new int[] { 0, 1, 1, 0 }, 120, 3));
		p.steps.Add(Step(new int[] { 1, 0, 0, 0 }, 200, 2));
		map.ActualizeNoTime(HoleMap.step * 3);
		map.ExecuterMapPattern(p);
		// Queuing alone raises nothing; the start is reported only with the next point.
		Assert.Empty(calls);
		map.ActualizeNoTime(HoleMap.step);
		Assert.Equal(new[] { "start" }, calls);
		map.ActualizeNoTime(HoleMap.step * 2);
		// Two paths open, pathsDistance apart, 120 wide; the closed ones lie on an open one.
		int top = map.points - 1;
		HoleMapColumn[] c = map.columns;
		Assert.True(c[1].blocks[top - 1].active && c[2].blocks[top - 1].active);
		Assert.False(c[0].blocks[top - 1].active || c[3].blocks[top - 1].active);
		// The open columns sit pathsDistance apart, and 60 is half of the 120 width.
		Assert.Equal(map.pathsDistance, c[2].positions[top].x - c[1].positions[top].x, 2);
		Assert.Equal(60f, c[1].geoWidthsRight[top], 2);
		// A closed column lies on the x of an open one, and sortedColumns lists columns by
		// ascending x.
		Assert.Equal(c[1].positions[top].x, c[0].positions[top].x, 2);
		HoleMapColumn[] sorted = map.sortedColumns[top - 1].columns;
		for (int i = 1; i < sorted.Length; i++) Assert.True(sorted[i - 1].positions[top].x <= sorted[i].positions[top].x);
		// A second pattern queued before the first ends follows it straight on.
		map.ExecuterMapPattern(p);
		map.ActualizeNoTime(HoleMap.step * 4);
		// The first pattern ends with another queued, so only endNoNull is raised and the second
		// pattern's shape (column 0 open, column 1 closed) follows.
		Assert.Equal(new[] { "start", "endNoNull" }, calls);
		Assert.True(c[0].blocks[top - 1].active && !c[1].blocks[top - 1].active);
		map.ActualizeNoTime(HoleMap.step);
		Assert.Equal(new[] { "start", "endNoNull", "start" }, calls);
		map.ActualizeNoTime(HoleMap.step * 6);
		// When nothing is queued after the second pattern, its end raises end.
		Assert.Equal(new[] { "start", "endNoNull", "start", "end" }, calls);
	}

	[Fact]
	public void NewWallRowFollowsTheNewPoint() {
		HoleMap map = NewMap(true);
		DynamicMap dm = map.DMap;
		HoleMapStepPattern p = new HoleMapStepPattern();
		p.intermediateSteps = 0;
		p.steps.Add(Step(new int[] { 0, 1, 0, 0 }, 180, 1));
		map.ExecuterMapPattern(p);
		map.ActualizeNoTime(HoleMap.step);
		int top = map.points - 1;
		float x = map.columns[1].positions[top].x;
		DynamicMap.Block[] row = dm.blockRows[dm.BlockHeight - 1].blocks;
		// 90 is half the 180 width: the first block's right edge and the last block's left edge
		// frame the open path. The bottom edge follows the point below.
		Assert.Equal(x - 90f, row[0].topRight.x, 2);
		Assert.Equal(x + 90f, row[dm.BlockWidth - 1].topLeft.x, 2);
		Assert.Equal(map.columns[1].positions[top - 1].x - map.columns[1].geoWidthsLeft[top - 1], row[0].bottomRight.x, 2);
	}

	[Fact]
	public void WallHitsAreReportedOnTheSideHit() {
		HoleMap map = NewMap(true);
		GameObject go = new GameObject("collisions");
		CollisionMngr cm = go.AddComponent<CollisionMngr>();
		cm.map = map.DMap;
		HoleMapColumn col = map.columns[0];
		// A height between points 3 and 4, checked against point 3's wall edges.
		float y = HoleMap.step * 3.5f;
		float left = col.positions[3].x - col.geoWidthsLeft[3];
		float right = col.positions[3].x + col.geoWidthsRight[3];
		CollidingDirection dir;
		Vector3 top, bottom;
		Assert.True(cm.Test(new Vector3(left - 5f, y, 0f), 10f, out dir, out top, out bottom));
		// A circle of radius 10 centred 5 left of the left wall overlaps it. The test expects
		// RIGHT, with the top point on the wall edge.
		Assert.Equal(CollidingDirection.RIGHT, dir);
		Assert.Equal(left, top.x, 2);
		Assert.True(cm.Test(new Vector3(right + 5f, y, 0f), 10f, out dir, out top, out bottom));
		Assert.Equal(CollidingDirection.LEFT, dir);
		// The centre of the hole is clear of both walls.
		Assert.False(cm.Test(new Vector3(col.positions[3].x, y, 0f), 10f, out dir, out top, out bottom));
	}
}
