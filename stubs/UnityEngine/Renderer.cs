// Stand-in for the Unity engine (Unity 4 API as the game calls it): Renderer (nothing is drawn).
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] bool instanced;

		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = value != null; }
		}
	}
}
