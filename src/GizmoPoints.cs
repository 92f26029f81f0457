using UnityEngine;

/// <summary>
/// Debug points a spacer records, drawn as gizmos for a while.
/// </summary>
public class GizmoPoints {
	const int size = 32;
	Vector3[] points = new Vector3[size];
	Color[] colors = new Color[size];
	float[] sizes = new float[size];
	int next;

	public void Add(Vector3 p, Color c, float s){
		points[next] = p;
		colors[next] = c;
		sizes[next] = s;
		next = (next + 1) % size;
	}

	public void Draw(){
		for(int i = 0; i < size; i++){
			if(sizes[i] <= 0) continue;
			Gizmos.color = colors[i];
			Gizmos.DrawLine(points[i] - Vector3.right * sizes[i], points[i] + Vector3.right * sizes[i]);
		}
	}
}
