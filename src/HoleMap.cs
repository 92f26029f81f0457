using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The corridor as maxPaths columns of points, one point every step in y. Scrolling drops the
/// oldest point and adds a new top point from a queued pattern or from a random layout.
/// Point k is at world y = pos + k * step.
/// </summary>
public class HoleMap : MonoBehaviour {
	public const int maxPaths = 4;
	public static float step = 100f;

	public int points = 16;
	public int intermediateSteps = 2;
	public bool calibrateMode;
	public float pathsDistance = 400f;
	public float pathWidth = 240f;
	public float deltaMove;
	public float holeMapTotalWidth = 1200f;
	public float pos;

	public HoleMapColumn[] columns;
	/// <summary>
	/// Per segment k (point k to k+1), the columns sorted left to right by their x at point k+1.
	/// </summary>
	public Segment[] sortedColumns;

	public DynamicMap DMap { get { return dMap; } set { dMap = value; } }
	DynamicMap dMap;

	public delegate void PatternDelegate();
	public PatternDelegate OnPatternStartedCallback;
	public PatternDelegate OnPatternEndedCallback;
	public PatternDelegate OnPatternEndedNoNullCallback;

	public class Segment {
		public HoleMapColumn[] columns = new HoleMapColumn[maxPaths];
	}

	class Point {
		public float[] x = new float[maxPaths];
		public float[] w = new float[maxPaths];
		public bool[] open = new bool[maxPaths];
		public bool inPattern, patternStart, patternEnd;
	}

	List<Point> queue = new List<Point>();
	int patternPoints;
	Point last;

	void Awake(){
		GameDependencies.holeMap = this;
		Init();
	}

	void Start(){
		if(dMap == null) dMap = GameDependencies.dynamicMap;
	}

	public void Init(){
		pos = 0f;
		if(queue.Count > 0) last = queue[0];
		if(last == null) last = Layout(new int[]{1, 0, 0, 0}, null, null, 0f);
		columns = new HoleMapColumn[maxPaths];
		sortedColumns = new Segment[points - 1];
		for(int i = 0; i < maxPaths; i++){
			columns[i] = new HoleMapColumn(i, points);
			for(int k = 0; k < points; k++){
				columns[i].SetPoint(k, last.x[i], last.w[i], last.w[i]);
			}
			for(int k = 0; k < points - 1; k++){
				HoleMapColumn.Block b = columns[i].blocks[k];
				b.active = last.open[i];
				b.leftTop = b.leftBottom = last.x[i] - last.w[i];
				b.rightTop = b.rightBottom = last.x[i] + last.w[i];
			}
		}
		for(int k = 0; k < points - 1; k++){
			sortedColumns[k] = new Segment();
			Sort(k);
		}
	}

	public void ActualizeNoTime(float dy){
		deltaMove = dy;
		pos -= dy;
		while(pos <= -step){
			pos += step;
			UpdateColumns();
			AddPoint();
		}
		UpdateColumns();
	}

	void UpdateColumns(){
		for(int i = 0; i < maxPaths; i++){
			columns[i].Update(pos);
		}
	}

	void AddPoint(){
		if(queue.Count == 0) QueueRandom();
		Point p = queue[0];
		queue.RemoveAt(0);
		if(p.inPattern) patternPoints--;
		for(int i = 0; i < maxPaths; i++){
			columns[i].AddPoint(p.x[i], p.w[i], p.w[i], p.open[i]);
		}
		Segment s = sortedColumns[0];
		for(int k = 0; k < points - 2; k++){
			sortedColumns[k] = sortedColumns[k + 1];
		}
		sortedColumns[points - 2] = s;
		Sort(points - 2);
		last = p;

		if(p.patternStart && OnPatternStartedCallback != null) OnPatternStartedCallback();
		if(p.patternEnd){
			if(queue.Count > 0 && queue[0].patternStart){
				if(OnPatternEndedNoNullCallback != null) OnPatternEndedNoNullCallback();
			}else if(OnPatternEndedCallback != null){
				OnPatternEndedCallback();
			}
		}
		if(dMap != null){
			dMap.GenGeometryBlocks();
			dMap.SetGeometryBlocks();
		}
	}

	void Sort(int k){
		HoleMapColumn[] c = sortedColumns[k].columns;
		for(int i = 0; i < maxPaths; i++){
			c[i] = columns[i];
			for(int j = i; j > 0 && c[j].positions[k + 1].x < c[j - 1].positions[k + 1].x; j--){
				HoleMapColumn t = c[j];
				c[j] = c[j - 1];
				c[j - 1] = t;
			}
		}
	}

	/// <summary>
	/// Queues the pattern (laid out around x 0, where CustomChunksLocator places its entities) after any pattern still waiting; pending random points are dropped.
	/// </summary>
	public void ExecuterMapPattern(HoleMapStepPattern pattern){
		queue.RemoveRange(patternPoints, queue.Count - patternPoints);
		Point from = patternPoints > 0 ? queue[patternPoints - 1] : last;
		int first = queue.Count;
		for(int i = 0; i < pattern.steps.Count; i++){
			HoleMapStep s = pattern.steps[i];
			Point to = Layout(s.paths, s.widths, s.interWidths, 0f);
			QueueSteps(from, to, pattern.intermediateSteps, s.steps);
			from = to;
		}
		for(int i = first; i < queue.Count; i++){
			queue[i].inPattern = true;
		}
		if(queue.Count > first){
			queue[first].patternStart = true;
			queue[queue.Count - 1].patternEnd = true;
		}
		patternPoints = queue.Count;
	}

	void QueueRandom(){
		int n = 1;
		if(!calibrateMode){
			float[] ch = HoleMapStep.randomMapChances;
			float sum = 0f;
			for(int i = 0; i < ch.Length; i++) sum += ch[i];
			float r = Random.value * sum;
			for(n = 1; n < ch.Length && r > ch[n - 1]; n++){
				r -= ch[n - 1];
			}
		}
		int[] paths = new int[maxPaths];
		for(int placed = 0; placed < n; ){
			int i = Random.Range(0, maxPaths);
			if(paths[i] == 0){
				paths[i] = 1;
				placed++;
			}
		}
		float center = Center(last);
		if(!calibrateMode){
			float shift = step * (intermediateSteps + 1) * 0.7f;
			center += Random.Range(-shift, shift);
		}
		QueueSteps(last, Layout(paths, null, null, center), intermediateSteps, Random.Range(4, 10));
	}

	void QueueSteps(Point from, Point to, int inter, int steps){
		for(int j = 1; j <= inter; j++){
			float t = (float)j / (inter + 1);
			Point p = new Point();
			for(int i = 0; i < maxPaths; i++){
				p.x[i] = Mathf.Lerp(from.x[i], to.x[i], t);
				p.w[i] = Mathf.Lerp(from.w[i], to.w[i], t);
				p.open[i] = from.open[i] || to.open[i];
			}
			queue.Add(p);
		}
		for(int j = 0; j < steps; j++){
			Point p = new Point();
			to.x.CopyTo(p.x, 0);
			to.w.CopyTo(p.w, 0);
			to.open.CopyTo(p.open, 0);
			queue.Add(p);
		}
	}

	float Center(Point p){
		float min = float.MaxValue, max = float.MinValue;
		for(int i = 0; i < maxPaths; i++){
			if(!p.open[i]) continue;
			min = Mathf.Min(min, p.x[i]);
			max = Mathf.Max(max, p.x[i]);
		}
		return min <= max ? (min + max) * 0.5f : 0f;
	}

	/// <summary>
	/// Open paths left to right, interWidths (or pathsDistance) apart centre to centre, centred on
	/// center as far as holeMapTotalWidth allows; a closed path lies on the nearest open one.
	/// </summary>
	Point Layout(int[] paths, float[] widths, float[] interWidths, float center){
		Point p = new Point();
		float x = 0f;
		int count = 0;
		for(int i = 0; i < maxPaths && i < paths.Length; i++){
			if(paths[i] == 0) continue;
			if(count > 0) x += interWidths != null && count - 1 < interWidths.Length ? interWidths[count - 1] : pathsDistance;
			p.open[i] = true;
			p.x[i] = x;
			p.w[i] = (widths != null ? widths[i] : pathWidth) * 0.5f;
			count++;
		}
		float limit = Mathf.Max(0f, (holeMapTotalWidth - x) * 0.5f);
		float offset = Mathf.Clamp(center, -limit, limit) - x * 0.5f;
		for(int i = 0; i < maxPaths; i++){
			if(p.open[i]) p.x[i] += offset;
		}
		for(int i = 0; i < maxPaths; i++){
			if(p.open[i]) continue;
			for(int d = 1; d < maxPaths; d++){
				int j = i - d >= 0 && p.open[i - d] ? i - d : (i + d < maxPaths && p.open[i + d] ? i + d : -1);
				if(j < 0) continue;
				p.x[i] = p.x[j];
				p.w[i] = p.w[j];
				break;
			}
		}
		return p;
	}

	Vector3 WorldPoint(HoleMapColumn c, int k){
		return new Vector3(c.positions[k].x, pos + k * step, 0f);
	}

	/// <summary>
	/// The closest point to p on the centre line of an open column.
	/// </summary>
	public void ClosestPointColumn(Vector3 p, out Vector3 closest, out int col){
		closest = p;
		col = 0;
		float best = float.MaxValue;
		for(int i = 0; i < maxPaths; i++){
			for(int k = 0; k < points - 1; k++){
				if(!columns[i].blocks[k].active) continue;
				Vector3 q = ClosestOnSegment(p, WorldPoint(columns[i], k), WorldPoint(columns[i], k + 1));
				float d = (q - p).sqrMagnitude;
				if(d < best){
					best = d;
					closest = q;
					col = i;
				}
			}
		}
	}

	static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b){
		Vector3 ab = b - a;
		float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
		return a + ab * t;
	}

	/// <summary>
	/// count points down column col's centre line from the point closest to p, point i being
	/// distances[i + 1] along the line after the one before (the dragon's body behind its head).
	/// </summary>
	public Vector3[] PointsOver(Vector3 p, int col, int count, float[] distances, float precision){
		HoleMapColumn c = columns[col];
		int k = 0;
		Vector3 cur = WorldPoint(c, 0);
		float best = float.MaxValue;
		for(int j = 0; j < points - 1; j++){
			Vector3 q = ClosestOnSegment(p, WorldPoint(c, j), WorldPoint(c, j + 1));
			if((q - p).sqrMagnitude < best){
				best = (q - p).sqrMagnitude;
				cur = q;
				k = j;
			}
		}
		Vector3[] result = new Vector3[count];
		for(int i = 0; i < count; i++){
			float d = distances[i + 1];
			while(d > 0f && k >= 0){
				Vector3 low = WorldPoint(c, k);
				float left = (cur - low).magnitude;
				if(left >= d){
					cur += (low - cur) * (d / left);
					d = 0f;
				}else{
					d -= left;
					cur = low;
					k--;
				}
			}
			cur.y -= d;
			result[i] = cur;
		}
		return result;
	}
}
