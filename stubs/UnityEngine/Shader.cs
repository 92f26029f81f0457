// Stand-in for the Unity engine (Unity 4 API as the game calls it): Shader (a name only).
namespace UnityEngine {
	public sealed class Shader : Object {
		public static Shader Find(string name) {
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}
}
