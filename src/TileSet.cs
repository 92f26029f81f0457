/*
 * Parses the frames definition against the material's texture, then builds one four-vertex mesh
 * per frame, placed around the frame's pivot and mapped to its UVs. GetIndexFromId turns a frame
 * id into an index into tiles.
 */
using UnityEngine;

/// <summary>
/// One quad mesh per frame of an atlas file, each drawn with the same material.
/// </summary>
public class TileSet {
	public string name;
	public Tile[] tiles;
	Atlas.Frame[] frames;

	public class Tile {
		public Mesh mesh;
		public Material material;
	}

	public void Create(string name, Material material, TextAsset framesDefinition, SwitcherPoolAnim anims = null){
		this.name = name;
		AtlasParser parser = new AtlasParser(material.mainTexture);
		parser.Start(framesDefinition);
		frames = parser.frames.ToArray();
		tiles = new Tile[frames.Length];
		for(int i = 0; i < frames.Length; i++){
			Atlas.Frame f = frames[i];
			Mesh mesh = new Mesh();
			// A 32×16 frame with pivot (16, 0) spans x from -16 to 16 and y from 0 to 16.
			float l = -f.pivotU, r = f.width - f.pivotU, b = -f.pivotV, t = f.height - f.pivotV;
			mesh.vertices = new Vector3[]{ new Vector3(l, b, 0), new Vector3(r, b, 0), new Vector3(l, t, 0), new Vector3(r, t, 0) };
			mesh.uv = new Vector2[]{ new Vector2(f.startU, f.startV), new Vector2(f.endU, f.startV), new Vector2(f.startU, f.endV), new Vector2(f.endU, f.endV) };
			mesh.triangles = new int[]{ 0, 3, 1, 0, 2, 3 };
			mesh.RecalculateBounds();
			tiles[i] = new Tile();
			tiles[i].mesh = mesh;
			tiles[i].material = material;
		}
	}

	public int GetIndexFromId(string id){
		for(int i = 0; i < frames.Length; i++){
			if(frames[i].id == id) return i;
		}
		Debug.LogError(name + ": tile " + id + " not found");
		// Callers must check for -1 before indexing tiles.
		return -1;
	}
}
