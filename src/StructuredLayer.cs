using UnityEngine;

/// <summary>
/// The parallax background: follows the camera's x and scrolls down by what it is given,
/// wrapping every height so its art repeats.
/// </summary>
public class StructuredLayer : MonoBehaviour {
	public float height = 1024f;
	Vector3 position;

	void Awake(){
		GameDependencies.structuredLayer = this;
		position = transform.position;
	}

	public void ActualizeNoTime(float absX, float dX, float dy){
		position.x = absX;
		position.y += dy;
		while(position.y <= -height){
			position.y += height;
		}
		transform.position = position;
	}
}
