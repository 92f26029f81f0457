// Stand-in for the Unity engine (Unity 4 API as the game calls it): TouchScreenKeyboard and its type. The host
// types a line into Engine.keyboardInput; an open keyboard takes the next line and is done.
namespace UnityEngine {
	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public sealed class TouchScreenKeyboard {
		string mText;
		bool mDone;

		public static bool hideInput;
		public static bool isSupported { get { return true; } }

		TouchScreenKeyboard(string text) { mText = text ?? ""; }

		public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) { return new TouchScreenKeyboard(text); }

		void Poll() {
			if (!mDone && Engine.keyboardInput.Count > 0) { mText = Engine.keyboardInput.Dequeue(); mDone = true; }
		}

		public string text { get { Poll(); return mText; } set { mText = value; } }
		public bool done { get { Poll(); return mDone; } }
		public bool active { get { Poll(); return !mDone; } set { if (!value) mDone = true; } }
		public bool wasCanceled { get { return false; } }
	}
}
