// Stand-in for the Unity engine (Unity 4 API as the game calls it): Resources.Load, reading files under
// Resources/ beside the running program (Unity's Assets/Resources) as TextAssets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();

		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string path, Type systemTypeInstance) {
			TextAsset asset;
			if (loaded.TryGetValue(path, out asset) && asset) return asset;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir)) {
				if (Path.GetFileNameWithoutExtension(f) != file) continue;
				asset = new TextAsset();
				asset.data = File.ReadAllBytes(f);
				asset.name = file;
				loaded[path] = asset;
				return asset;
			}
			return null;
		}

	}
}
