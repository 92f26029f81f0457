using UnityEngine;

/// <summary>
/// A sound source of the AudioListenerController; index is the GameSounds playing, -1 when free.
/// </summary>
public class SoundDef {

	public int index = -1;
	public AudioSource source;
}
