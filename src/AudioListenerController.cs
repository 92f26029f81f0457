using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds and music on AudioSources of its GameObject, at the volumes set from the options.
/// </summary>
public class AudioListenerController : MonoBehaviour {

	public static AudioListenerController instance;

	public float soundVolume = 1f;
	public float musicVolume = 1f;

	private List<SoundDef> sounds = new List<SoundDef>();
	private AudioSource music;
	private int musicIndex = -1;

	void Awake() {
		instance = this;
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
	}

	// A source is free when released or when its sound has ended.
	public SoundDef PlaySound(GameSounds sound, bool loop = false) {
		SoundDef def = sounds.Find(s => s.index == -1 || (!s.source.loop && !s.source.isPlaying));
		if(def == null) {
			def = new SoundDef();
			def.source = gameObject.AddComponent<AudioSource>();
			sounds.Add(def);
		}
		def.index = (int)sound;
		def.source.loop = loop;
		def.source.pitch = 1f;
		def.source.volume = soundVolume;
		def.source.Play();
		return def;
	}

	public void ReleaseSource(SoundDef def) {
		def.source.Stop();
		def.index = -1;
	}

	public void PlayMusic(GameSounds sound) {
		musicIndex = (int)sound;
		Debug.Log("Music: " + sound);
		music.volume = musicVolume;
		music.Play();
	}

	public void StopMusic() {
		musicIndex = -1;
		music.Stop();
	}

	// Plays the music again if it was stopped from outside (the application paused).
	public void ReplayMusic() {
		if(musicIndex >= 0 && !music.isPlaying) {
			music.Play();
		}
	}

	public void SetSoundVolume(float volume) {
		soundVolume = volume;
		foreach(SoundDef s in sounds) {
			s.source.volume = volume;
		}
	}

	public void SetMusicVolume(float volume) {
		musicVolume = volume;
		music.volume = volume;
	}
}
