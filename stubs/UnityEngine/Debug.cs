// Stand-in for the Unity engine (Unity 4 API as the game calls it): Debug, printing each message as a line on
// standard output; the drawing calls draw nothing.
using System;

namespace UnityEngine {
	public static class Debug {

		static void Print(object message) {
			Console.WriteLine(message == null ? "Null" : message.ToString());
			Console.Out.Flush();
		}

		public static void Log(object message) { Print(message); }
		public static void LogWarning(object message) { Print(message); }
		public static void LogError(object message) { Print(message); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
