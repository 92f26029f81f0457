// Stand-in for the Unity engine (Unity 4 API as the game calls it): Debug, printing each message as a line on
// standard output; the drawing calls draw nothing.
using System;

namespace UnityEngine {
	public static class Debug {
		public static bool isDebugBuild { get { return true; } }

		static void Print(object message) {
			Console.WriteLine(message == null ? "Null" : message.ToString());
			Console.Out.Flush();
		}

		public static void Log(object message) { Print(message); }
		public static void Log(object message, Object context) { Print(message); }
		public static void LogWarning(object message) { Print(message); }
		public static void LogWarning(object message, Object context) { Print(message); }
		public static void LogError(object message) { Print(message); }
		public static void LogError(object message, Object context) { Print(message); }
		public static void LogException(Exception exception) { Print(exception); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}
}
