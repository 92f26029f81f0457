using UnityEngine;

/// <summary>
/// Calls back with the hole at the top of its column every Distance of scroll while the column is open.
/// </summary>
public class MapColumnActiveSpacer {
	public delegate void OnDistanceDelegate(HoleInfo info);
	public OnDistanceDelegate OnDistance;
	public bool debug;
	public float Distance { get; set; }

	SpacerPosition spacer;
	HoleMapColumn column;
	float acum;

	public void Start(){
		spacer = new SpacerPosition();
		acum = 0f;
	}

	public void SetColumn(HoleMapColumn column){
		this.column = column;
		spacer.SetColumn(column);
	}

	public void Actualize(float dy){
		if(!column.blocks[column.blocks.Length - 1].active){
			acum = 0f;
			return;
		}
		acum += dy;
		while(acum >= Distance){
			acum -= Distance;
			spacer.yPos = column.y + (column.positions.Length - 1.5f) * HoleMap.step;
			spacer.debug = debug;
			HoleInfo info = spacer.GetHoleInfo();
			if(OnDistance != null){
				OnDistance(info);
			}
		}
	}

	public void OnDrawGizmos(){
		spacer.OnDrawGizmos();
	}
}
