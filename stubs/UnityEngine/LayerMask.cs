// Stand-in for the Unity engine (Unity 4 API as the game calls it): LayerMask.NameToLayer; the built-in layers,
// and user layers numbered from 8 in the order they are first named.
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "" };

		public static int NameToLayer(string layerName) {
			int i = names.IndexOf(layerName);
			if (i >= 0 && layerName != "") return i;
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}
