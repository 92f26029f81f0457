/*
 * Tracks a point moving down one hole-map column: Actualize lowers yPos by the scroll step.
 * GetHoleInfo finds the column segment at yPos and interpolates the column's x there. It reports
 * that block's edges and whether other columns have an active block at the same index to either
 * side. SetColumn must be called before GetHoleInfo.
 */
using UnityEngine;

/// <summary>
/// Follows a column at a world height (moving down with the map) and answers the hole there.
/// </summary>
public class SpacerPosition {
	public float yPos;
	public bool debug;
	public GizmoPoints gpMngr = new GizmoPoints();
	HoleMapColumn column;

	public void SetColumn(HoleMapColumn column){
		this.column = column;
	}

	public void Actualize(float dy){
		yPos -= dy;
	}

	public HoleInfo GetHoleInfo(){
		HoleInfo info = new HoleInfo();
		int n = column.positions.Length;
		float local = yPos - column.y;
		// Clamping to n-2 keeps k+1 a valid position; with step 2 and local 5, k is 2 and t is
		// 0.5.
		int k = Mathf.Clamp(Mathf.FloorToInt(local / HoleMap.step), 0, n - 2);
		float t = Mathf.Clamp01((local - k * HoleMap.step) / HoleMap.step);
		HoleMapColumn.Block b = column.blocks[k];
		float yBottom = column.y + k * HoleMap.step;
		float yTop = yBottom + HoleMap.step;
		info.column = column;
		info.center = new Vector3(Mathf.Lerp(column.positions[k].x, column.positions[k + 1].x, t), yPos, 0f);
		info.activeCenter = b.active;
		info.topRight = new Vector3(b.leftTop, yTop, 0f);
		info.bottomRight = new Vector3(b.leftBottom, yBottom, 0f);
		info.topLeft = new Vector3(b.rightTop, yTop, 0f);
		info.bottomLeft = new Vector3(b.rightBottom, yBottom, 0f);
		HoleMap map = GameDependencies.holeMap;
		if(map != null){
			for(int i = 0; i < map.columns.Length; i++){
				HoleMapColumn c = map.columns[i];
				if(c == column || !c.blocks[k].active) continue;
				if(c.positions[k + 1].x < column.positions[k + 1].x) info.activeLeft = true;
				if(c.positions[k + 1].x > column.positions[k + 1].x) info.activeRight = true;
			}
		}
		if(debug){
			gpMngr.Add(info.center, Color.blue, 10f);
		}
		return info;
	}

	public void OnDrawGizmos(){
		gpMngr.Draw();
	}
}
