// Stand-in for the Unity engine (Unity 4 API as the game calls it): TextAsset, a text or binary file.
namespace UnityEngine {
	public class TextAsset : Object {
		[System.NonSerialized] internal byte[] data = new byte[0];

		public string text {
			get {
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public byte[] bytes { get { return data; } }
	}
}
