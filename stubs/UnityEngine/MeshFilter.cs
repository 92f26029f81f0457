// Stand-in for the Unity engine (Unity 4 API as the game calls it): MeshFilter.
namespace UnityEngine {
	public sealed class MeshFilter : Component {
		public Mesh sharedMesh;

		public Mesh mesh {
			set { sharedMesh = value; }
		}
	}
}
