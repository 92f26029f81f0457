/*
 * Plays a flipbook animation by swapping this object's MeshFilter mesh through sourceFilters at
 * frameRate, optionally with a one-shot sound. Awake wires the Feed begin/reset/end hooks. SBegin
 * starts the sound and the first frame, and with followWorld set it subscribes Actualize so the
 * feed scrolls with the world. Update steps frames from elapsed time, clears the mesh after the
 * last one, and releases the feed once both the graphics and the sound are done.
 */
using UnityEngine;


public class FeedSprite : Feed {

	public AudioSource audioSource;
	public MeshFilter[] sourceFilters;
	MeshFilter filter;
	
	int frameIndex;
	int frameIndexPrev;
	int frameIndexLast;
	float timeCounter;
	public float frameRate=16;
	
	bool started;
	bool soundDone;
	bool graphDone;
	
	public bool followWorld=true;
	
	Vector3 tPos;
	
	void Awake() {
		begin = SBegin;
		reset = SReset;
		end = SEnd;
	
		audioSource = transform.gameObject.GetComponent<AudioSource>();
		filter = transform.gameObject.GetComponent<MeshFilter>();
		// Frame count; a computed index equal to this ends the animation.
		frameIndexLast = sourceFilters.Length;
	}
	
	void SBegin() {
		if(audioSource!=null) {
			audioSource.Play();
			audioSource.loop = false;
		}
		started = true;
		frameIndex = 0;
		filter.sharedMesh = sourceFilters[frameIndex].sharedMesh;
		timeCounter = 0;
		
		if(followWorld) {
			GameDependencies.addsManager.OnActualize+=Actualize;
		}
		
		soundDone = false;
		graphDone = false;
	}
	
	/// <summary>
	/// Moves the feed down by the same dy the world scrolls, so it keeps its place relative to the
	/// world.
	/// </summary>
	void Actualize(float dy) {
		tPos = frame.position;
		tPos.y-=dy;
		frame.position = tPos;
	}
	
	void SReset() {
	}
	
	void SEnd() {
	}
	
	void Update() {
		if(started) {
			timeCounter+= Time.deltaTime;
			frameIndexPrev = frameIndex;
			// The frame comes from total elapsed time, not a per-tick step, so slow ticks skip
			// frames: at 16 fps, 0.2 s gives frame 3.
			frameIndex = (int) (timeCounter * frameRate);
			if(frameIndex >= frameIndexLast) {
				filter.sharedMesh = null;
				started = false;
				if(followWorld) {
					GameDependencies.addsManager.OnActualize-=Actualize;
				}
				graphDone = true;
				return;
			} else if(frameIndex != frameIndexPrev)
				filter.sharedMesh = sourceFilters[frameIndex].sharedMesh;
		}
		if(!soundDone) {
			if(audioSource) {
				if(!audioSource.isPlaying)
					soundDone = true;
			} else {
				soundDone = true;
			}
		}
		// Both flags are needed; with no AudioSource, soundDone turns true on the first check.
		if(soundDone && graphDone) {
			Feedback.instance.Release(this);
		}
	}
	
}
