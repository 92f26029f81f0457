// Stand-in for the NGUI UI library: UIDragCamera, which forwards drags on a widget to a draggable camera; keeps its camera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour {

	public UIDraggableCamera draggableCamera;
}
