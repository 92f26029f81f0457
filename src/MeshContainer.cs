using UnityEngine;

/// <summary>
/// One batch of sprite quads in one Mesh on its own GameObject; the batch's z is the GameObject's z.
/// Each quad is 4 vertices (TL, TR, BL, BR) and two triangles.
/// </summary>
public class MeshContainer
{
	public GameObject go;
	public Vector3[] vertices;
	public Vector2[] uvs;
	public Color[] colors;
	public int verticesCount;

	Mesh mesh;
	bool[] used;

	public void Start(Material material, int size) {
		go = new GameObject("MeshContainer");
		used = new bool[size];
		verticesCount = size * 4;
		vertices = new Vector3[verticesCount];
		uvs = new Vector2[verticesCount];
		colors = new Color[verticesCount];
		int[] triangles = new int[size * 6];
		for(int i = 0; i < size; i++) {
			int v = i * 4;
			triangles[i * 6] = v;
			triangles[i * 6 + 1] = v + 1;
			triangles[i * 6 + 2] = v + 2;
			triangles[i * 6 + 3] = v + 2;
			triangles[i * 6 + 4] = v + 1;
			triangles[i * 6 + 5] = v + 3;
		}
		mesh = new Mesh();
		mesh.MarkDynamic();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
		mesh.bounds = new Bounds(Vector3.zero, new Vector3(100000, 100000, 100000));
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>().material = material;
	}

	/// <summary>
	/// Reserves the first free run of element.amount quads; when none is left the offset points past
	/// the end, so the sprite writes nothing.
	/// </summary>
	public void Add(MeshElement element) {
		int run = 0;
		for(int i = 0; i < used.Length; i++) {
			run = used[i] ? 0 : run + 1;
			if(run == element.amount) {
				element.offset = i - run + 1;
				for(int j = element.offset; j <= i; j++) {
					used[j] = true;
				}
				return;
			}
		}
		Debug.LogWarning("MeshContainer full: " + used.Length + " quads");
		element.offset = used.Length;
	}

	public void Remove(MeshElement element) {
		for(int i = element.offset; i < element.offset + element.amount && i < used.Length; i++) {
			used[i] = false;
		}
	}

	public void Update() {
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
	}

	public void Destroy() {
		Object.Destroy(go);
	}
}
