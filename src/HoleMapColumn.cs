using UnityEngine;

/// <summary>
/// One path of the hole map: a centre and half-widths per point (local y = k * step), and per
/// segment (point k to k+1) whether the path is open and the x of the walls around it.
/// </summary>
public class HoleMapColumn {
	public int index;
	public Vector3[] positions;
	public float[] geoWidthsLeft;
	public float[] geoWidthsRight;
	public Block[] blocks;
	/// <summary>
	/// World height of point 0 (the map's scroll position).
	/// </summary>
	public float y;

	public class Block {
		public bool active;
		public float leftTop, leftBottom, rightTop, rightBottom;
	}

	public HoleMapColumn(int index, int points){
		this.index = index;
		positions = new Vector3[points];
		geoWidthsLeft = new float[points];
		geoWidthsRight = new float[points];
		blocks = new Block[points - 1];
		for(int i = 0; i < points - 1; i++){
			blocks[i] = new Block();
		}
	}

	/// <summary>
	/// Drops point 0 and writes the new top point; the newest segment's walls start at the hole edges.
	/// </summary>
	public void AddPoint(float x, float wLeft, float wRight, bool active){
		int n = positions.Length;
		Block b = blocks[0];
		for(int i = 0; i < n - 1; i++){
			positions[i].x = positions[i + 1].x;
			geoWidthsLeft[i] = geoWidthsLeft[i + 1];
			geoWidthsRight[i] = geoWidthsRight[i + 1];
			if(i < n - 2) blocks[i] = blocks[i + 1];
		}
		blocks[n - 2] = b;
		SetPoint(n - 1, x, wLeft, wRight);
		b.active = active;
		b.leftTop = x - wLeft;
		b.rightTop = x + wRight;
		b.leftBottom = positions[n - 2].x - geoWidthsLeft[n - 2];
		b.rightBottom = positions[n - 2].x + geoWidthsRight[n - 2];
	}

	public void SetPoint(int k, float x, float wLeft, float wRight){
		positions[k] = new Vector3(x, k * HoleMap.step, 0f);
		geoWidthsLeft[k] = wLeft;
		geoWidthsRight[k] = wRight;
	}

	public void SetLeft(float topX, float bottomX){
		blocks[blocks.Length - 1].leftTop = topX;
		blocks[blocks.Length - 1].leftBottom = bottomX;
	}

	public void SetRight(float topX, float bottomX){
		blocks[blocks.Length - 1].rightTop = topX;
		blocks[blocks.Length - 1].rightBottom = bottomX;
	}

	public void Update(float y){
		this.y = y;
	}
}
