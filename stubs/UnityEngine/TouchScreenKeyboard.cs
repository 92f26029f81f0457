// Stand-in for the Unity engine (Unity 4 API as the game calls it): TouchScreenKeyboard and its type. The host
// types a line into Engine.keyboardInput; an open keyboard takes the next line and is done.
namespace UnityEngine {
	public enum TouchScreenKeyboardType { Default = 0 }

	public sealed class TouchScreenKeyboard {
		string mText;
		bool mDone;

		TouchScreenKeyboard(string text) { mText = text ?? ""; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
			Debug.Log("TouchScreenKeyboard open: " + text);
			return new TouchScreenKeyboard(text);
		}

		void Poll() {
			if (!mDone && Engine.keyboardInput.Count > 0) { mText = Engine.keyboardInput.Dequeue(); mDone = true; }
		}

		public string text { get { Poll(); return mText; } }
		public bool done { get { Poll(); return mDone; } }
	}
}
