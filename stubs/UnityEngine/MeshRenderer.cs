// Stand-in for the Unity engine (Unity 4 API as the game calls it): MeshRenderer.
namespace UnityEngine {
	public class MeshRenderer : Renderer { }
}
