using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays a border tile (a SwitcherPool switcher) along every wall side the DynamicMap reports,
/// scrolls them with the map and gives back the ones that leave it at the bottom.
/// </summary>
public class BorderCreatorSwitcher : MonoBehaviour {
	public Material material;
	public TextAsset frames;
	public float z = -1f;

	TileSet tileSet;
	List<SwitcherPool.Switcher> borders = new List<SwitcherPool.Switcher>();

	void Awake(){
		GameDependencies.borderCreatorSwitcher = this;
	}

	void Start(){
		tileSet = new TileSet();
		tileSet.Create("borders", material, frames);
		GameDependencies.dynamicMap.onBorder += OnBorder;
	}

	/// <summary>
	/// The side runs from (x1, y1) to (x2, y2) in map space; a left side is the mirror of a right one.
	/// Sides come during the map's update, before this frame's ActualizeNoTime moves them by deltaMove.
	/// </summary>
	void OnBorder(float x1, float y1, float x2, float y2, bool right){
		TileSet.Tile tile = tileSet.tiles[Random.Range(0, tileSet.tiles.Length)];
		HoleMap hMap = GameDependencies.holeMap;
		SwitcherPool.Switcher s = SwitcherPool.instance.Get();
		float dx = x2 - x1, dy = y2 - y1;
		s.position = new Vector3((x1 + x2) * 0.5f, (y1 + y2) * 0.5f + hMap.pos + hMap.deltaMove, z);
		s.rotation = Quaternion.Euler(0f, 0f, -Mathf.Atan2(dx, dy) * Mathf.Rad2Deg);
		s.scale = new Vector3(right ? 1f : -1f, Mathf.Sqrt(dx * dx + dy * dy) / tile.mesh.bounds.size.y, 1f);
		s.transform.position = s.position;
		s.transform.rotation = s.rotation;
		s.transform.localScale = s.scale;
		s.filter.sharedMesh = tile.mesh;
		s.renderer.sharedMaterial = tile.material;
		borders.Add(s);
	}

	public void ActualizeNoTime(float dy){
		for(int i = borders.Count - 1; i >= 0; i--){
			SwitcherPool.Switcher s = borders[i];
			s.position.y -= dy;
			s.transform.position = s.position;
			if(s.position.y < -HoleMap.step){
				SwitcherPool.instance.Release(s);
				borders.RemoveAt(i);
			}
		}
	}
}
