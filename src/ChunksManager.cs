/*
 * Chooses which progression step drives generation at the current travelled distance and hands out
 * random chunks from it. Start takes the steps from the preloader, sets their distances from the
 * tutorial option and queues them. Each Update, once the dragon exists, a start distance is
 * applied once; otherwise custom chunks are rolled and the step is advanced. Warp swaps in the
 * preloader's warp step and later restores the previous one at max speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChunksManager : MonoBehaviour {
	CoinPatternChunkDefinition defaultAutomaticCoinsPatternInstance;
	
	public int tutorialStartDistance = 450;

	public RandomChunkDefinition defaultRandomChunk;

	Queue<ChunkProgressionStep> progressQueue;
	ChunkProgressionStep currentStep;
	ChunkProgressionStep prevStep;

	CustomChunksLocator locator;

	float timeCounter;

	public bool register = true;

	public bool showNames;
	
	public float startDistance;
	bool startDistanceSet;

private ChunksPreLoader chunksPre;
	
	public static int chainsCount = 0;
	
	void Awake() {
		chainsCount = 0;
		if (register) GameDependencies.chunksManager = this;
	}

	// Use this for initialization
	void Start () {
	if(Menu.instace != null)
	{
		chunksPre = Menu.instace.chunksPreLoader;
	}
	else
	{
		chunksPre = FindObjectOfType(typeof(ChunksPreLoader)) as ChunksPreLoader;
	}
		chunksPre.progress.ForEach (delegate(ChunkProgressionStep chunkProgression)
		                            {
			chunkProgression.showNames = showNames;
		});

		if (Options.tutorialActive) {			
			chunksPre.progress.ForEach (delegate(ChunkProgressionStep chunkProgression) {
				chunkProgression.SetDist (0);
			});
		} else {
			chunksPre.progress.ForEach (delegate(ChunkProgressionStep chunkProgression) {
				chunkProgression.SetDist (tutorialStartDistance);
			});
		}
		
		progressQueue = new Queue<ChunkProgressionStep> (chunksPre.progress);

		chunksPre.warpStep.showNames = false;
		
		if (Options.tutorialActive) {
			chunksPre.warpStep.SetDist(0);
		} else {
			chunksPre.warpStep.SetDist(tutorialStartDistance);
		}

		InitDefaultAutomaticCoinsPattern ();

		locator = GameDependencies.customChunksLocator;
	}

	void OnDisable() {
	
	}
	
	public void ChunkFinished(ChunkDefinition chunkDef) {
		if (currentStep != null) {
			currentStep.ChunkFinished(chunkDef);
		}
	}

	void InitDefaultAutomaticCoinsPattern() {
		if (chunksPre.defaultAutomaticCoinsPattern != null) {
			defaultAutomaticCoinsPatternInstance = chunksPre.defaultAutomaticCoinsPatternInstance;
			defaultAutomaticCoinsPatternInstance.transform.position = new Vector3(-10000f, 0f, 0f);
		} else {
			Debug.LogError("DefaultAutomaticCoinsPattern not set");
		}
	}

	RandomChunkDefinition tempChunk;
	
	/// <summary>
	/// With no current step, the last chunk a step returned is handed out again; a step returning
	/// null, or no chunk yet, falls back to defaultRandomChunk.
	/// </summary>
	public RandomChunkDefinition GetChunk() {
		if (currentStep != null) {
			tempChunk = currentStep.GetChunk();
		}
		if (tempChunk != null) {
			return tempChunk;
		}
		return defaultRandomChunk;
	}
	
	bool warpActive;
	bool warpJustStarted;
	bool setMaxSpeed = false;
	ChunkProgressionStep stepBeforeWarp;
	
	void UpdateCurrentChunkStep() {
		if (warpActive) {
			return;
		}
		
		if (warpJustStarted) {
			warpJustStarted = false;
			
			warpActive = true;
			
			stepBeforeWarp = currentStep;
			currentStep = chunksPre.warpStep;
		} else {
			// Steps whose score is at or below the distance are dequeued, and the last one is only
			// peeked, so it stays current once reached. With scores 0, 500 and 1000 at distance
			// 600, both 0 and 500 are dequeued and 500 is current.
			while (progressQueue.Count > 0 && progressQueue.Peek().score <= Score.instance.distance) {
				if (progressQueue.Count == 1) {
					currentStep = progressQueue.Peek();
					break;
				}
				currentStep = progressQueue.Dequeue();
			}
		}
		
		// Settings are applied only when the step changes: path chances, coin pattern, speed (max
		// once after a start-distance jump or warp end), a reset custom timer, and the pre-chunk
		// pattern if the step has one.
		if (currentStep != prevStep) {
			prevStep = currentStep;
			
			currentStep.SetRandomMapPathsChances();
			currentStep.SetAutoCoinsPattern(defaultAutomaticCoinsPatternInstance);
			
			if (setMaxSpeed) {
				currentStep.SetMAXSpeed();
				setMaxSpeed = false;
			} else {
				currentStep.SetSpeed();
			}
			
			timeCounter = 0f;

			if (currentStep.preChunkInitializated && currentStep.preChunk.chunk != null) {
				locator.ExecutePattern(currentStep.preChunk.mapPattern, currentStep.preChunk.defs);
			}
		}
	}

	void UpdateCustomChunksStep() {
		if (currentStep == null) return;

		timeCounter += Time.deltaTime;
		// Every customTimeCheck seconds, one roll against customGlobalChance decides whether a
		// custom chunk is tried.
		if (timeCounter >= currentStep.customTimeCheck) {
			timeCounter = 0f;
			
			if (Random.value <= currentStep.customGlobalChance) {
				SetCustomChunk();
			}
		}
	}
	
	void SetCustomChunk() {
		float rand = Random.value;
		
		float acum = 0f;
		// Each entry whose running sum of normalized chances reaches the roll goes to the locator;
		// with 0.2, 0.5 and 0.3 and a roll of 0.6, the sums 0.2, 0.7 and 1.0 reach it from the
		// second entry on.
		for(int i = 0; i < currentStep.customChunks.Count; i++) {
			acum += currentStep.customChunks[i].normalizedChance;
			if (rand <= acum) {
				CustomChunkChance c = currentStep.customChunks[i];
				locator.ExecutePattern(c.mapPattern, c.defs);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (GameDependencies.dragon != null) {
			// The first frame with a dragon and a start distance above 1 jumps the dragon ahead
			// once and marks max speed; step updates wait for a later frame.
			if (startDistance > 1f && !startDistanceSet) {
				startDistanceSet = true;
				
				GameDependencies.dragon.AddDistance(startDistance);
				GameDependencies.dragon.UpdateDistance(0f);
				
				setMaxSpeed = true;
			} else {
				UpdateCustomChunksStep ();
				UpdateCurrentChunkStep ();
			}
		}
	}
	
	/// <summary>
	/// Only sets a flag; the swap to the warp step happens on a later Update.
	/// </summary>
	public void StartWarp () {
		warpJustStarted = true;
	}
	
	public void EndWarp () {
		warpActive = false;
		setMaxSpeed = true;
		currentStep = stepBeforeWarp;
	}
}
