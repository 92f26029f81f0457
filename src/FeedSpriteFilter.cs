/*
 * Plays a flipbook like FeedSprite over the filters array, adding a start frame, looping and
 * reparenting. SBegin wraps startFrame into range and primes timeCounter so the time-based index
 * lands on it. With loop set, Update wraps the index instead of finishing, so graphDone stays
 * false and Update does not release the feed.
 */
using UnityEngine;


public class FeedSpriteFilter : Feed {

	public AudioSource audioSource;
	public MeshFilter[] filters;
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
	public bool loop;
	public int startFrame;
	public Transform parent;
	
	Vector3 tPos;
	
	void Awake() {
		begin = SBegin;
		reset = SReset;
		end = SEnd;
	
		audioSource = transform.gameObject.GetComponent<AudioSource>();
		filter = transform.gameObject.GetComponent<MeshFilter>();
		frameIndexLast = filters.Length;
	}
	
	void SBegin() {
		if(audioSource!=null) {
			audioSource.Play();		
			audioSource.loop = false;
		}
		started = true;
		// Wraps the configured frame, e.g. 10 with 8 filters gives 2; an empty filters array makes
		// this integer modulo by zero, which throws.
		startFrame = startFrame % frameIndexLast;
		frameIndex = startFrame;
		// Sets the clock to that frame's start time: frame 4 at 16 fps gives 0.25 s, so the next
		// Update computes 4 or later.
		timeCounter = 1f * frameIndex / frameRate;
		filter.sharedMesh = filters[frameIndex].sharedMesh;
		
		if(followWorld) {
			GameDependencies.addsManager.OnActualize+=Actualize;
		}
		
		soundDone = false;
		graphDone = false;
	}
	
	/// <summary>
	/// Reparents the feed's frame transform and keeps the parent in the public field.
	/// </summary>
	public void SetParent(Transform parent) {
		this.parent = parent;
		this.frame.parent = this.parent;
	}
	
	/// <summary>
	/// Only the parameter is wrapped; the startFrame field is untouched. The mesh is not set here:
	/// Update changes it only once the computed index differs from this one.
	/// </summary>
	public void SetFrame(int startFrame) {
		startFrame = startFrame % frameIndexLast;
		frameIndex = startFrame;
		timeCounter = 1f * frameIndex / frameRate;
	}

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
			frameIndex = (int) (timeCounter * frameRate);
			if(frameIndex >= frameIndexLast) {
				if(loop) {
					// timeCounter keeps growing, so the index is wrapped each tick: 19 computed
					// with 16 filters shows frame 3.
					frameIndex = frameIndex % frameIndexLast;
				} else {
					filter.sharedMesh = null;
					started = false;
					if(followWorld) {
						GameDependencies.addsManager.OnActualize-=Actualize;
					}
					graphDone = true;
					return;
				}
			}
			if(frameIndex != frameIndexPrev) {
				filter.sharedMesh = filters[frameIndex].sharedMesh;
			}
		}
		if(!soundDone) {
			if(audioSource) {
				if(!audioSource.isPlaying)
					soundDone = true;
			} else {
				soundDone = true;
			}
		}
		if(soundDone && graphDone) {
			Feedback.instance.Release(this);
		}
	}
}
