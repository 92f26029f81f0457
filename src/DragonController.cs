/*
 * Steers a chain of body nodes, a head followed by trailing nodes, and advances the game world by
 * how far the head climbs each frame. Awake collects the nodes by their id and records their
 * starting rotations, positions and spacing; Start pulls shared subsystems from GameDependencies.
 * Each Update turns input into a smoothed head angle, moves the head along its up direction, drags
 * each follower to keep its spacing, then shifts the whole chain back by the head's vertical step
 * so the map, locators and entities scroll instead. A collision stops motion for a 1.5 second
 * timer, then snaps the chain onto the map, ramps time back up and blinks with invulnerability.
 * Warp runs through a chain of sprite animation callbacks and leaves warp mode only after EndWarp
 * has been called five times.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonController : MonoBehaviour
{
	public float attributeAttackSize;
	public float attributeAttackCooldown;
	public float attributeMagnetSize;
	public float attributeMagnetIncTime;
	public float attributeSpeedModifier;
	public float attributeWarpIncDist;
	public float attributeChainLifeChance;
	public float attributeChainStarChance;
	/// <summary>
	/// Copied into angleMin and angleMax at the end of Awake, so the initial values of those two
	/// fields never take effect.
	/// </summary>
	public float attributeMaxAngle = 60f;

	private DragonNodeBehaviour head;
	public Transform headT;

	/// <summary>
	/// Indexed by DragonNodeBehaviour.id, with index 0 as the head. Awake needs the ids to run from
	/// 0 to n-1 without gaps.
	/// </summary>
	public DragonNodeBehaviour[] components;
	public Transform[] componentsT;

	/// <summary>
	/// Snapshot from Awake. Rotations are local and are combined with each frame's steering angle;
	/// positions are world positions restored by ResetToWarpPosition.
	/// </summary>
	private Quaternion[] originR;
	private Vector3[] originP;

	public DragonNodeCollision[] collisions;
	public Transform[] collisionsT;

	private Transform t;

	bool inIPhone;
	private bool inAndroid;

	[HideInInspector]
	public float maxSpeed = 7f;
	[HideInInspector]
	private float speedIncPerSecond = 0.3f;

	public float SpeedIncPerSecond {
		get { return speedIncPerSecond; }
		set { speedIncPerSecond = value; }
	}

	public float speed = 7f;

	HoleMap map;
	StructuredLayer structuredLayer;
	DynamicMap dynamicMap;
	AddsManager addsMngr;
	BorderCreatorSwitcher borderCreatorSwitcher;

	RandomChunksLocator chunksLocator;
	CustomChunksLocator customChunksLocator;
	EntityManager entityManager;
	EntityLocator entityLocator;

	public float scaleAngle = 100f;

	private float angleMin = -60f;
	private float angleMax = 60f;

	public HighScore highScore;

	public float patternMeterDistance = 10000f;
	public int distancePattern = 250;

	/// <summary>
	/// Sizes distances, which is indexed by node id, so there can be no more nodes than this.
	/// </summary>
	public int maxLength = 10;

	[HideInInspector]
	public float initialSpeed;

	float speedInc;

	public float speedI;
	public float speedFinal;

	public bool invertControl = false;

	private int wormLength;
	/// <summary>
	/// distances[i] is the vertical gap between node i and node i-1 as measured in Awake; entry 0
	/// stays 0.
	/// </summary>
	public float[] distances;

	private bool colScale;
	private bool colScaleFirst;
	/// <summary>
	/// Has two uses: the 0-to-1 recovery ramp after a collision, and the fade-out amount for a
	/// blocking collision.
	/// </summary>
	private float collideScale = 1f;

	private SmartBombCollisionChecker smartBombChecker = new SmartBombCollisionChecker();

	public bool soundDown;
	public AudioSource musicSound;
	public AnimationCurve soundCurve;

	private float warpDistance;

	public float amplitude=1;
	public float time=1;

	private float sensibility;

	[HideInInspector]
	private WormAttack attack;
	 
	[HideInInspector]
	public float speedUpSensibilityFactor=1;
	[HideInInspector]
	public float speedDownSensibilityFactor=1;

	private float sensibilityFactor = 1;

	private Vector3 finalAngleVec = new Vector3();

	Sprite spHead;

	public bool control = true;

	float rotationMax = 4;

	/// <summary>
	/// Offset along node 1's rotated up axis, used to place the bull rush effect ahead of the head.
	/// </summary>
	Vector3 diff = new Vector3(0f,50f,0f); 

	Sprite bullRushSprite;
	Vector3 tVec;
	Vector3 lPos;
	float angle;
	float targetAngle;
	float finalAngle;
	float vel;
	float deltaY;
	Vector3 invUp = new Vector3();
	Vector3 vUpNeg = -Vector3.up;
	float countSoundCollide = 0;
		
	[HideInInspector]
	public bool onSpeedUp=false;
	[HideInInspector]
	public bool bullRushActive = false;
	bool bullRushJustActivated = false;

	[HideInInspector]
	public bool wait=true;

	Vector3 diffT;
	float zOffset;
	float zOffsetBlink;
	bool resetToMenu;

	[HideInInspector]
	public float speedUpAcum;
	[HideInInspector]
	public float speedDownAcum;

	Vector3 tempEuler;
	float nodeAngle;
	Vector3 mapPos;
	float finalDelta;
	float dy;

	void Awake()
	{
		realDistance = 0;

		// The head's advance in Update is multiplied by TimeScale.scale, so no forward motion
		// happens while it stays 0.
		TimeScale.scale = 0f;
		GameDependencies.dragon = this;

		resetGameByMapCollision = false;
		resetGameByBlockingCollision = false;
		
		// Number of followers, which ResetPosition places back onto the map.
		wormLength = maxLength - 1;
		
		distances = new float[maxLength];
		
		DragonNodeBehaviour[] dragonNodeBehaviours = gameObject.GetComponentsInChildren<DragonNodeBehaviour>();

		components = new DragonNodeBehaviour[dragonNodeBehaviours.Length];
		componentsT = new Transform[dragonNodeBehaviours.Length];
		originR = new Quaternion[dragonNodeBehaviours.Length];
		originP = new Vector3[dragonNodeBehaviours.Length];

		foreach (DragonNodeBehaviour c in dragonNodeBehaviours)
		{
			// Placed by id rather than discovery order, so the array order matches the chain
			// order.
			components[c.id] = c;
			componentsT[c.id] = c.transform;
			originR[c.id] = new Quaternion(c.transform.localRotation.x, c.transform.localRotation.y, c.transform.localRotation.z, c.transform.localRotation.w);
			// World position, unlike the local rotation stored beside it.
			originP[c.id] = c.transform.position;
		}

		head = components[0];
		headT = componentsT[0];

		collisions = GetComponentsInChildren<DragonNodeCollision>();
		collisionsT = new Transform[collisions.Length];
		for(int i = 0; i < collisions.Length; i++)
		{
			collisionsT[i] = collisions[i].transform;
		}

		// Only the y gap is measured, so the spacing assumes the prefab lays the nodes out
		// vertically. For example, node 0 at y=0 and node 1 at y=-40 gives distances[1]=40.
		for (int i = 1; i < components.Length; i++) // distances
		{
			distances[i] = Mathf.Abs(componentsT[i].position.y - componentsT[i - 1].position.y);
		}

		if (head == null)
			Debug.LogError("head not found");
		
		t = transform;
			
		// The platform chooses between absolute tilt steering on mobile and incremental steering
		// elsewhere.
		inIPhone = (Application.platform == RuntimePlatform.IPhonePlayer);

		inAndroid = (Application.platform == RuntimePlatform.Android);

		Debug.Log(sensibility);

		CurveRotation [] cr = gameObject.GetComponentsInChildren<CurveRotation>();
		foreach(CurveRotation c in cr)
		{
			c.amplitude = amplitude;
			c.time = time;
		}

		collisionTimerController = new TimerController<TimerSimple>(2);

		// Shader swapped onto the dragon's renderers by StartBlink.
		shaderBlinking = Shader.Find("RalviRel/Unlit/Alpha/TwoSidedColored");

		List<Renderer> _renderers = new List<Renderer>(gameObject.GetComponentsInChildren<Renderer>()); 
		 
		// Keeps only renderers whose GameObject and children carry no DragonIgnoreBlinkRender, so
		// marked parts never get blink colors or the blink shader.
		_renderers = _renderers.FindAll(delegate(Renderer obj)
		{
			return CheckRenderer(obj);
		});

		renderers = _renderers.ToArray();

		// Steering clamp, for example ±60 degrees when attributeMaxAngle is 60.
		angleMin = -attributeMaxAngle;
		angleMax = attributeMaxAngle;
	}

	bool resetGameByMapCollision;
	bool resetGameByBlockingCollision;
	
	private bool CheckRenderer(Renderer r)
	{
		// GetComponentInChildren also checks the renderer's own GameObject, so a marker on the
		// object itself excludes it.
		if(r.gameObject.GetComponentInChildren<DragonIgnoreBlinkRender>() != null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Runs from Start, after Awake calls have registered objects into GameDependencies. User
	/// settings are applied first, then the cached references are taken and each subsystem's
	/// SetDependencies is called. Button counts are read from the saved settings last.
	/// </summary>
	private void GetDependentComponents()
	{
		GameUserSettings.Instance.SetUserSettings();

		map =							GameDependencies.holeMap;
		structuredLayer =				GameDependencies.structuredLayer;
		dynamicMap = 					GameDependencies.dynamicMap;
		addsMngr = 						GameDependencies.addsManager;
		borderCreatorSwitcher =			GameDependencies.borderCreatorSwitcher;

		chunksLocator =					GameDependencies.randomChunksLocator;
		customChunksLocator =			GameDependencies.customChunksLocator;
		entityLocator =					GameDependencies.entityLocator;
		entityLocator.SetDependencies();
		entityManager =					GameDependencies.entityManager;
		entityManager.SetDependencies();

		attack =						GameDependencies.wormAttack;
		attack.SetDependencies();

		GameDependencies.attractController.SetDependencies();

		GameDependencies.collisionManager.SetDependencies();

		GameDependencies.cameraController.SetDependencies();

		GameDependencies.scoringController.SetDependencies();

		if(GameDependencies.calibre != null)
		{
			GameDependencies.calibre.StartDependencies();
		}

		GameDependencies.warpButton.SetAmount(GameUserSettings.Instance.warpAmount);

		GameDependencies.smartBombButton.SetAmount(GameUserSettings.Instance.smartBombAmount);

		GameDependencies.bullRushButton.SetAmount(GameUserSettings.Instance.bullRushAmount);

		GameDependencies.reviveButton.SetAmount(GameUserSettings.Instance.reviveAmount);

	}

	/// <summary>
	/// realDistance holds raw units; distance is realDistance divided by patternMeterDistance;
	/// pawsDistance is that value times distancePattern.
	/// </summary>
	public double realDistance;
	public float pawsDistance;
	public float distance;
	int distanceCount;
	int prevDistanceCount;

	[HideInInspector]
	public bool revive;

	bool warp;
	int warpFinishersCounter;

	void Start()
	{
		GetDependentComponents();

		// The daily bonus is applied once as a forced multiplier and then set to zero so it cannot
		// repeat.
		if(GameUserSettings.Instance.dailyBonusCount > 0)
		{
			GameDependencies.multiplierController.ForceMultiplier(GameUserSettings.Instance.dailyBonusCount);
			GameUserSettings.Instance.dailyBonusCount = 0;
		}

		SetSensibility();

		InitDragonSprites();

		TouchManager.instance.SetCamera(Camera.main);

		HighScore.CreateInstance();
		highScore = HighScore.instance;

		if(musicSound == null)
		{
			Debug.LogWarning("[TODO] music sound not set");
		}
	}

	/// <summary>
	/// When a pooled head sprite exists, the mesh replacement with id "head" is hidden and the
	/// sprite follows node 1 through UpdateHeadSprite.
	/// </summary>
	private void InitDragonSprites()
	{
		if(SpritePoolDragons.instance == null)
		{
 			return;
		}

		SpritePoolDragons.instance.Init();

 		spHead = SpritePoolDragons.instance.GetHeadSprite();

 		if(spHead != null)
 		{
 			spHead.position = new Vector3(0,0,0);
 			SpritePoolDragons.instance.PlayRandomHeadAnim();

 			DragonSpriteReplace dSpR = GetDragonSpriteReplaceById("head");
 			dSpR.gameObject.SetActive(false);
 		}
	}

	/// <summary>
	/// Returns the first match by id, or null when there is none.
	/// </summary>
	private DragonSpriteReplace GetDragonSpriteReplaceById(string id)
	{
		DragonSpriteReplace[] dSpR = this.GetComponentsInChildren<DragonSpriteReplace>();

		foreach(DragonSpriteReplace c in dSpR)
		{
			if(c.id == id)
			{
				return c;
			}
		}

		return null;
	}

	private void UpdateHeadSprite()
	{
		if(spHead == null)
		{
			return;
		}

		// Follows node 1 rather than node 0.
		spHead.position = componentsT[1].position;
		spHead.rotation = componentsT[1].localEulerAngles.z;
	}

	/// <summary>
	/// Mobile scales tilt by 600 and other platforms by 10. The 0.0001 offset keeps sensitivity
	/// above zero when the option is 0. For example, an option of 0.5 gives about 300 on mobile and
	/// about 5 on desktop.
	/// </summary>
	public void SetSensibility()
	{
		if (inIPhone || inAndroid)
			sensibility = (0.0001f + Options.sensibility) * 600f;
		else
			sensibility = (0.0001f + Options.sensibility) * 10f;
	}

	/// <summary>
	/// A sleep timeout of -1 keeps the screen awake. Clearing wait enables the steering and speed
	/// block in Update.
	/// </summary>
	public void StopWait()
	{
		Screen.sleepTimeout = -1;

		wait = false;

		if(AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlayMusic(GameSounds.music_ingame1);
		}
		
		if(GameDependencies.hud != null)
		{
			GameDependencies.hud.canPauseOnPause = true;
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && GameDependencies.hud != null)
		{
			if(!GameDependencies.paused)
			{
				GameDependencies.hud.OnPause();
			}
		}

		// Once a return to the menu has started, nothing below runs again.
		if(resetToMenu)
		{
			return;
		}

		speedI = speedIncPerSecond;

		// The effect is created on the first frame after StartSpeedUp, and only if bull rush was
		// already active.
		if(bullRushJustActivated)
		{
			bullRushJustActivated = false;
			bullRushSprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_bullRushFX);
			bullRushSprite.Begin();
			bullRushSprite.wrapMode = Sprite.WrapMode.Loop;
			bullRushSprite.SetLoop(0, 6);
			bullRushSprite.position.y = 700f;
		}

		if(bullRushSprite != null)
		{
			bullRushSprite.rotation = componentsT[1].localEulerAngles.z;
			// diff is rotated by node 1's rotation and added to the head position, so the effect
			// sits 50 units ahead along the dragon's facing.
			diffT = componentsT[1].rotation * diff; 
			bullRushSprite.position.x = headT.position.x + diffT.x;
			bullRushSprite.position.y = headT.position.y + diffT.y;
		}

		collisionTimerController.Update();
		if (collisionMoveFinished)
		{
			return;
		}

		if (soundDown)
		{
			// Volume is 0.1 plus 0.9 times the curve, so a curve value of 0 gives 0.1 and a value
			// of 1 gives full volume.
			countSoundCollide += Time.deltaTime;
			if (musicSound != null)
			{
				musicSound.volume = 0.1f + (soundCurve.Evaluate(countSoundCollide) * 0.9f);
			}
		}

		if(wait == false)
		{

			// Input is ignored while colliding or while control is off, for example during warp.
			if (colliding == false && control)
			{
				// On mobile the tilt sets an absolute target, floored to whole degrees. For
				// example, acceleration.x 0.2 with sensitivity 300 gives a target of -60 when not
				// inverted.
				if (inIPhone) {
					if (invertControl)
					{
						targetAngle = Mathf.Floor(TouchManager.instance.acceleration.x * sensibility * sensibilityFactor * speedUpSensibilityFactor * speedDownSensibilityFactor);
					}
					else
					{
						targetAngle = Mathf.Floor(-TouchManager.instance.acceleration.x * sensibility * sensibilityFactor * speedUpSensibilityFactor * speedDownSensibilityFactor);
					}
				} else if (inAndroid)
				{
					if (invertControl)
					{
						targetAngle = Mathf.Floor(TouchManager.instance.acceleration.x * sensibility * sensibilityFactor * speedUpSensibilityFactor * speedDownSensibilityFactor);
					}
					else
					{
						targetAngle = Mathf.Floor(-TouchManager.instance.acceleration.x * sensibility * sensibilityFactor * speedUpSensibilityFactor * speedDownSensibilityFactor);
					}
				} else
				{
					// On desktop the input changes the target by at most rotationMax (4) degrees
					// per frame. For example, a raw value of 5 is clamped to 4, and the target
					// drops by 4 each frame.
					if (invertControl)
					{
						float clampedValue = Mathf.Max(-rotationMax, Mathf.Min(rotationMax, TouchManager.instance.acceleration.x * sensibility * sensibilityFactor * speedUpSensibilityFactor * speedDownSensibilityFactor));

						targetAngle += clampedValue;

					}
					else
					{
						float clampedValue = Mathf.Max(-rotationMax, Mathf.Min(rotationMax, TouchManager.instance.acceleration.x * sensibility * sensibilityFactor * speedUpSensibilityFactor * speedDownSensibilityFactor));

						targetAngle -= clampedValue;
					}
				}
			}

			if(!GameDependencies.paused)
			{
				// Set by the collision timer. On the first unpaused frame after it, the chain is
				// snapped onto the map and both angles start at the angle ResetPosition computed.
				// The flag is cleared later in this same Update, so this runs once.
				if(colScaleFirst)
				{
					ResetPosition();

					colliding = false;
					targetAngle = -collideTargetAngle;
					angle = -collideTargetAngle;
				}
				
				if(colScale)
				{
					// Ramps time from 0 to 1 over two seconds. The music curve is sampled from 1
					// to 3 along the way.
					collideScale += Time.deltaTime / 2f;
					if(collideScale >= 1f)
					{
						collideScale = 1f;
						colScale = false;
					}
					
					TimeScale.scale = collideScale;

					if (musicSound != null)
					{
						musicSound.volume = 0.1f + (soundCurve.Evaluate(1f + (collideScale * 2)) * 0.9f);
					}
				}
				
				// collideScale was zeroed by DoResetGameByBlockingCollision, so the time scale
				// falls from 1 to 0 over 1.5 seconds before the return to the menu.
				if(resetGameByBlockingCollision)
				{
					collideScale += (Time.deltaTime / 1.5f);
					TimeScale.scale = 1f - collideScale;
					if(TimeScale.scale <= 0f)
					{
						TimeScale.scale = 0f;
						resetToMenu = true;
						
						if(GoalsMinipopupController.instance != null)
						{
							GoalsMinipopupController.instance.Reset();
						}

						if(GameDependencies.hud != null)
						{
							GameDependencies.hud.canPauseOnPause = false;
						}

						Screen.sleepTimeout = SleepTimeout.SystemSetting;
						Menu.instace.CreateBackgroundFromGame();

						if(AudioListenerController.instance != null)
						{
							AudioListenerController.instance.StopMusic();
						}
					}
				}
			}

			// Set by an invulnerable head hitting a wall. The target is forced at least 10 degrees
			// away from that wall: a right-side hit gives [angleMin, -10], and any other hit gives
			// [10, angleMax].
			if(bounceCollide)
			{
				bounceCollide = false;

				if(!collideRight)
				{
					targetAngle = Mathf.Clamp(targetAngle, 10 , angleMax);
				}
				else
				{
					targetAngle = Mathf.Clamp(targetAngle, angleMin, -10);
				}

				// vel carries the damping velocity between frames, so the angle eases toward the
				// target in about 0.1 seconds.
				angle = Mathf.SmoothDampAngle(angle, targetAngle, ref vel, 0.1f);  
			}
			else
			{
				targetAngle = Mathf.Clamp(targetAngle, angleMin , angleMax);

				angle = Mathf.SmoothDampAngle(angle, targetAngle, ref  vel, 0.1f);  
			}

			finalAngle = angle;

			finalAngleVec.z = finalAngle;

			// The steering rotation about z is applied on top of the head's original local
			// rotation.
			headT.localRotation = Quaternion.AngleAxis(finalAngle, Vector3.forward) * originR[0];

			// The head's up vector in this object's local space is the direction of forward
			// motion.
			invUp = t.InverseTransformDirection(headT.up);

			// For example, speed 5 with maxSpeed 7 and 0.3 per second reaches 5.3 after one second
			// and is capped at 7. The second block mirrors this from above.
			speedInc = Time.deltaTime * speedIncPerSecond;

			if(maxSpeed > speed)
			{
				speed += speedInc;
				if(speed >= maxSpeed)
				{
					speed = maxSpeed;
				}
			}

			if(maxSpeed < speed)
			{
				speed -= speedInc;
				if(speed <= maxSpeed)
				{
					speed = maxSpeed;
				}
			}

			// speedCollideMultiplier is 0 from a collision until its timer ends, which stops all
			// advance. Warp replaces the sum with the fixed warpSpeed.
			speedFinal = (speed + speedUpAcum + speedDownAcum + attributeSpeedModifier) * speedCollideMultiplier;

			if(warp)
			{
				speedFinal = warpSpeed;
			}

		}

		// Runs even while waiting; speedFinal keeps whatever value it last held.
		head.virtualPos = headT.localPosition + (invUp * speedFinal * Time.deltaTime * TimeScale.scale);
		head.virtualPos.z = headT.localPosition.z;

		// The head's vertical step this frame. It is later removed from every node, so the chain
		// stays put on screen and the world scrolls by this amount.
		deltaY = head.virtualPos.y - headT.localPosition.y;

		// Follow-the-leader: each node is placed at its fixed distance from the predecessor's new
		// position, along the line to its own current position. For example, predecessor (0,10),
		// node (3,6) and distance 5 give a direction of (0.6,-0.8) and a result of (3,6). If the
		// points coincide, Normalize gives zero and the node lands on its predecessor.
		for (int i = 1; i < components.Length; i++)
		{
			tVec.x = componentsT[i].localPosition.x - components[i - 1].virtualPos.x;
			tVec.y = componentsT[i].localPosition.y - components[i - 1].virtualPos.y;
			tVec.z = 0;

			tVec.Normalize();

			components[i].virtualPos.x = components[i - 1].virtualPos.x + (tVec.x * distances[i]);
			components[i].virtualPos.y = components[i - 1].virtualPos.y + (tVec.y * distances[i]);
			components[i].virtualPos.z = originP[i].z + zOffset + zOffsetBlink;
		}

		for (int i = 0; i < components.Length; i++)
		{
			// Undoes the head's vertical step for every node, the head included.
			components[i].virtualPos.y -= deltaY;
			
			componentsT[i].localPosition = components[i].virtualPos;

			if (i >= 1)
			{
				tVec.x = components[i].virtualPos.x - components[i - 1].virtualPos.x;
				tVec.y = components[i].virtualPos.y - components[i - 1].virtualPos.y;
				tVec.z = 0;
				
				// The angle is measured against straight down and negated when the node lies to
				// the right. A node directly below gets 0, and one down and to the right at 45
				// degrees gets -45.
				nodeAngle = Vector3.Angle(tVec, vUpNeg);
				if (tVec.x > 0) nodeAngle *= -1;

				componentsT[i].localRotation = Quaternion.AngleAxis(nodeAngle, -Vector3.forward) * originR[i];
			}
		}

		if(!GameDependencies.paused)
		{
			if(colScaleFirst)
			{
				colScaleFirst = false;
			}
		}

		// The world scrolls by the head's step normally, is held still while colliding, and is
		// pushed a fixed 100 units per frame during warp.
		if (warp == false)
		{
			if (colliding == false)
			{
				UpdateMapPos();

				// HACK TO ASYNC STRUCTURED LAYER
				if(structuredLayer != null)
				{
					// The structured layer moves at 0.6 of the camera motion and of the negated
					// vertical step; dy was just set by UpdateMapPos.
					structuredLayer.ActualizeNoTime(CamController.absX * 0.6f, CamController.dX * 0.6f, dy * -0.6f);
				}
			}
			else
			{
				map.deltaMove = 0;

				if(structuredLayer != null)
				{
					structuredLayer.ActualizeNoTime(CamController.absX * 0.6f, CamController.dX * 0.6f, 0);
				}
			}
		}
		else
		{
			UpdateMapPosWarp();
		}

		UpdateHeadSprite();

		// Sets the tint every frame. UpdateBlink then overwrites it with alpha while blinking.
		SetRenderersColor();

		if (blinking)
		{
			UpdateBlink();
		}
	}

	/// <summary>
	/// Shifts node depth through virtualPos and moves the sprite container by the same amount. The
	/// container shift adds up while zOffset is overwritten, so ResetZOffset must come before the
	/// next call.
	/// </summary>
	public void SetZOffset(float offset)
	{
		zOffset = offset;

		if(spHead != null && SpritePoolDragons.instance != null)
		{
			Vector3 sPos = SpritePoolDragons.instance.pools.container.go.transform.position;
			sPos.z += zOffset ;
			SpritePoolDragons.instance.pools.container.go.transform.position = sPos;
		}
	}

	public void ResetZOffset()
	{
		if(spHead != null && SpritePoolDragons.instance != null)
		{
			Vector3 sPos = SpritePoolDragons.instance.pools.container.go.transform.position;
			sPos.z -= zOffset;
			SpritePoolDragons.instance.pools.container.go.transform.position = sPos;
		}

		zOffset = 0f;
	}

	public void SetZOffsetBlink(float offset)
	{
		zOffsetBlink = offset;
		
		if(spHead != null && SpritePoolDragons.instance != null)
		{
			Vector3 sPos = SpritePoolDragons.instance.pools.container.go.transform.position;
			sPos.z += zOffsetBlink ;
			SpritePoolDragons.instance.pools.container.go.transform.position = sPos;
		}
	}
	
	public void ResetZOffsetBlink()
	{
		if(spHead != null && SpritePoolDragons.instance != null)
		{
			Vector3 sPos = SpritePoolDragons.instance.pools.container.go.transform.position;
			sPos.z -= zOffsetBlink;
			SpritePoolDragons.instance.pools.container.go.transform.position = sPos;
		}

		zOffsetBlink = 0;
	}

	/// <summary>
	/// Converts a warp distance in pattern units to raw units. For example, 500 with a bonus of 0,
	/// distancePattern 250 and patternMeterDistance 10000 adds 20000.
	/// </summary>
	public void AddDistance(float wDistance)
	{
		realDistance += ((wDistance + attributeWarpIncDist) / distancePattern) * patternMeterDistance;
	}

	/// <summary>
	/// For example, realDistance 25000 gives distance 2.5, count 2 and 625 on the score, while the
	/// UI shows 500. The UI only updates when the whole count changes.
	/// </summary>
	public void UpdateDistance(float dy)
	{
		realDistance += dy;

		distance = (float)(realDistance/ patternMeterDistance);

		prevDistanceCount = distanceCount;
		distanceCount = (int)distance;

		pawsDistance = distance * distancePattern;

		Score.instance.distance = pawsDistance;

		if(distanceCount != prevDistanceCount)
		{
			GameDependencies.distanceUIController.SetDistance(distanceCount * distancePattern);
		}
	}

	private void UpdateMapPos()
	{
		// Stored for the structured layer update that follows in Update.
		dy = deltaY;

		// The map, border, attack, entity, ads and locator subsystems below all advance by the
		// same step, in a fixed order.
		UpdateDistance(deltaY);

		map.ActualizeNoTime(dy);
		dynamicMap.Actualize();

		if(borderCreatorSwitcher != null)
		borderCreatorSwitcher.ActualizeNoTime(dy);

		attack.Actualize(dy);
		entityManager.Actualize(dy);

		addsMngr.Actualize(dy);

		chunksLocator.Actualize(dy);
		customChunksLocator.Actualize(dy);
		entityLocator.Actualize(dy);
		GameDependencies.blockingLocator.Actualize(dy);
	}

	/// <summary>
	/// Advances a fixed 100 units per frame, independent of frame time and TimeScale.
	/// </summary>
	private void UpdateMapPosWarp()
	{
		map.ActualizeNoTime(100);
		dynamicMap.Actualize();

		if(borderCreatorSwitcher != null)
		borderCreatorSwitcher.ActualizeNoTime(100);

		attack.Actualize(100);
		entityManager.Actualize(100);
		
		addsMngr.Actualize(100);
		
		chunksLocator.Actualize(100);
		customChunksLocator.Actualize(100);
		entityLocator.Actualize(100);
		GameDependencies.blockingLocator.Actualize(100);
	}

	public void SetRevive()
	{
		revive = true;
	}

	public void ResetRevive()
	{
		revive = false;
	}

	public void SetBullRushActive()
	{
		bullRushActive = true;
	}

	/// <summary>
	/// Bull rush visuals start only if SetBullRushActive ran before this call.
	/// </summary>
	public void StartSpeedUp()
	{
		onSpeedUp = true;
		if(bullRushActive)
		{
			bullRushJustActivated = true;
		}
	}

	public void EndSpeedUp()
	{
		if(bullRushSprite != null)
		{
			SpritePoolGame.instance.pools.Release(bullRushSprite);
		}

		bullRushSprite = null;

		onSpeedUp = false;
	}

	public bool OnBullRush()
	{		
		return (bullRushActive && onSpeedUp);
	}

	public void ActivateSmartBomb()
	{
		// The smart bomb checker goes through the same hit test as a normal attack.
		Attack(smartBombChecker);

		CamShake.instance.Shake();
	}

	Sprite warpSprite;
	SpriteTemplate template;
	AnimationRange startWarpFX;
	AnimationRange loopWarpFX;
	AnimationRange endWarpFX;
	Vector3 warpSpriteOffset;
	bool warpSpeedRelease;
	float warpSpeed = 2000f;

	/// <summary>
	/// The dragon is moved behind the scene by -280, the warp effect is attached to the camera,
	/// subsystems switch to warp mode, and steering is disabled. The nodes go back to their Awake
	/// positions, and consumable buttons are hidden until the out animation ends.
	/// </summary>
	public void StartWarp(float distance)
	{
		SetZOffset(-280);

		warpDistance = distance;

		template = SpriteManager.instance.GetTemplate("warpFX");

		startWarpFX = template.GetAnimationRangeFromLabel("in");

		loopWarpFX = template.GetAnimationRangeFromLabel("loop");

		endWarpFX = template.GetAnimationRangeFromLabel("out");

		warpSprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_warpFX);
		warpSprite.Begin();

		warpSprite.OnAnimationOnce = OnAnimWarpStartFinished;
		warpSprite.SetAnimation(startWarpFX, Sprite.WrapMode.Once);
		warpSpriteOffset.x = -390f;
		warpSpriteOffset.y = 480;
		warpSpriteOffset.z = -240;

		warpSprite.position = Camera.mainCamera.transform.position;
		warpSprite.position.x += warpSpriteOffset.x;
		warpSprite.position.y += warpSpriteOffset.y;
		warpSprite.position.z = warpSpriteOffset.z;

		GameDependencies.chunksManager.StartWarp();
		GameDependencies.collisionManager.enabled = false;

		GameDependencies.entityManager.warpMode = true;
		GameDependencies.randomChunksLocator.warpMode = true;
		GameDependencies.customChunksLocator.warpMode = true;
		GameDependencies.entityLocator.chainManager.ReleaseAll();
		GameDependencies.cameraController.warpMode = true;

		control = false;
		targetAngle = 0;
		angle = 0;

		warp = true;
		warpFinishersCounter = 0;

		ResetToWarpPosition();

		GameDependencies.SetActiveConsumablesButtons(false);

	}
	
	/// <summary>
	/// The first four calls after StartWarp are ignored, and later calls clear warp. The actual
	/// exit waits for the current loop animation to finish.
	/// </summary>
	public void EndWarp()
	{
		warpFinishersCounter ++;
		if(warpFinishersCounter < 5)
		{
			return;
		}
	
		if(warp == false)
		{
			return;
		}
		warp = false;		
	}

	/// <summary>
	/// The effect plays "in", then "loop" repeatedly while warp is set, then "out".
	/// </summary>
	private void OnAnimWarpStartFinished(AnimationRange animRange)
	{		
		warpSprite.OnAnimationOnce = OnAnimWarpLoopFinished;		
		warpSprite.SetAnimation(loopWarpFX, Sprite.WrapMode.Once);
	}

	private void OnAnimWarpLoopFinished(AnimationRange animRange)
	{
		// Restores all the systems StartWarp changed and adds the warped distance to the score.
		if(warp == false)
		{
			warpSprite.OnAnimationOnce = OnAnimWarpEndFinished;		
			warpSprite.SetAnimation(endWarpFX, Sprite.WrapMode.Once);
			
			GameDependencies.chunksManager.EndWarp();
			GameDependencies.collisionManager.enabled = true;

			GameDependencies.entityManager.warpMode = false;
			GameDependencies.randomChunksLocator.warpMode = false;
			GameDependencies.customChunksLocator.warpMode = false;
			GameDependencies.cameraController.warpMode = false;

			control = true;
			targetAngle = 0;
			angle = 0;
			
			AddDistance(warpDistance);
		}
		else
		{
			warpSprite.OnAnimationOnce = OnAnimWarpLoopFinished;		
			warpSprite.SetAnimation(loopWarpFX, Sprite.WrapMode.Once);
		}
	}

	/// <summary>
	/// The sprite is flagged here and released in LateUpdate, not inside its own callback.
	/// </summary>
	private void OnAnimWarpEndFinished(AnimationRange animRange)
	{
		warpSprite.OnAnimationOnce = null;

		warpSpeedRelease = true;

		GameDependencies.SetActiveConsumablesButtons(true);

		ResetZOffset();
	}

	TimerController<TimerSimple> collisionTimerController;
	TimerSimple collTimer;
	bool collisionMoveFinished;

	bool bounceCollide;
	bool collideRight;

	private bool invulnerability;

	public bool Invulnerability
	{
		get {return invulnerability;}
		set { invulnerability = value; }
	}

	private void LateUpdate()
	{
		// Re-anchored after Update so the effect tracks this frame's camera position.
		if(warpSprite != null)
		{
			warpSprite.position = Camera.mainCamera.transform.position;
			warpSprite.position.x += warpSpriteOffset.x;
			warpSprite.position.y += warpSpriteOffset.y;
			warpSprite.position.z = warpSpriteOffset.z;
		}

		if(warpSpeedRelease)
		{
			warpSpeedRelease = false;
			SpritePoolGame.instance.pools.Release(warpSprite);
			warpSprite = null;
		}
	}

	/// <summary>
	/// Fires 1.5 seconds after Collide. It arms the one-frame snap and the time ramp handled in
	/// Update, unless a map-collision reset is pending, in which case it returns to the menu.
	/// </summary>
	private void OnCollisionTimerEnd(TimerSimple timer)
	{
		collisionMoveFinished = false;
		speedCollideMultiplier = 1;
		colScale = true;
		colScaleFirst = true;
		collideScale = 0;

		if(resetGameByMapCollision)
		{
			resetToMenu = true;

			if(GoalsMinipopupController.instance != null)
			{
				GoalsMinipopupController.instance.Reset();
			}

			if(GameDependencies.hud != null)
			{
				GameDependencies.hud.canPauseOnPause = false;
			}

			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Menu.instace.CreateBackgroundFromGame();

			if(AudioListenerController.instance != null)
			{
				AudioListenerController.instance.StopMusic();
			}
		}
	}

	private Color blinkingCollideColor;

	Color blinkColor = Color.white;

	public void OnMapNOCollide()
	{
		blinkingCollideColor = Color.white;
	}

	/// <summary>
	/// While invulnerable, a hit only makes the dragon bounce and tints it red. For directions
	/// other than LEFT and RIGHT, collideRight keeps its last value.
	/// </summary>
	public void OnMapCollisionHead(CollidingDirection collidingDir, Vector3 topPoint, Vector3 bottomPoint)
	{
		if(invulnerability == true)
		{
			if(collidingDir == CollidingDirection.RIGHT)
			{
				bounceCollide = true;
				collideRight = true;
				speedCollideMultiplier = 1f;
			}
			if(collidingDir == CollidingDirection.LEFT)
			{
				bounceCollide = true;
				collideRight = false;
				speedCollideMultiplier = 1f;
			}
			else
			{
				bounceCollide = true;
				speedCollideMultiplier = 1f;
			}

			blinkingCollideColor = Color.red;
			
			return;
		}

		blinkingCollideColor = Color.white;

		Collide ();
	}

	public void OnMapCollisionBody(CollidingDirection collidingDir, Vector3 topPoint, Vector3 bottomPoint)
	{
		if(invulnerability == true)
		{
			blinkingCollideColor = Color.red;
			return;
		}

		blinkingCollideColor = Color.white;

		Collide();
	}

	[HideInInspector]
	private bool colliding;

	private void Collide()
	{
		// Extra hits during one collision are ignored until recovery clears colliding.
		if (colliding)
			return;
		
		GameDependencies.SetActiveConsumablesButtons(false);

		colliding = true;

		// The collision timer is restarted with OnCollisionTimerEnd as its end callback.
		collTimer = collisionTimerController.StartTimer(1.5f);
		collTimer.OnEndDelegate = OnCollisionTimerEnd;
		
		soundDown = true;
		countSoundCollide = 0;
		
		collisionMoveFinished = false;
		
		speedCollideMultiplier = 0;
		targetAngle = 0;
		finalAngle = 0;


		CamShake.instance.Shake();

		// Freezes motion, along with the zero speed multiplier.
		TimeScale.scale = 0;

		frame.position.x = headT.position.x;
		frame.position.y = headT.position.y;
		// The impact effect is placed 20 units closer to the camera than the head.
		frame.position.z = headT.position.z - 20f;

		Feedback.instance.Get(FeedIndexer.indexImpact, frame);
	}

	Feedback.Frame frame = new Feedback.Frame();

	float speedCollideMultiplier = 1;

	Vector3[] overP;

	/// <summary>
	/// Skips repositioning and disables collisions when a map reset is pending. Otherwise it snaps
	/// the head to the nearest column point and lays the followers on points spaced by distances.
	/// PointsOver must return at least wormLength points. Both nearest points are found before any
	/// node moves.
	/// </summary>
	public void ResetPosition()
	{	
		if(resetGameByMapCollision)
		{
			GameDependencies.collisionManager.enabled = false;
			return;
		}

		GameDependencies.SetActiveConsumablesButtons(true);

		map.ClosestPointColumn(componentsT[1].position, out closePoint, out closeColIndex);
		
		map.ClosestPointColumn(headT.position, out closeHead, out closeColIndex);
		
		overP = map.PointsOver(headT.position, closeColIndex, maxLength-1, distances, 10f);
		
		closeHead.z = headT.position.z;
		componentsT[0].position = closeHead;
		
		for (int i=0; i < wormLength; i++)
		{
			overP[i].z = componentsT[i+1].localPosition.z;
			componentsT[i+1].position = overP[i];
		}
		
		
		tVec.x = closeHead.x - closePoint.x;
		tVec.y = closeHead.y - closePoint.y;
		tVec.z = 0;
		
		// The head-to-node-1 direction is turned into the restart angle. A head directly above
		// node 1 gives 180 minus 180, which is 0.
		collideTargetAngle = Vector3.Angle(tVec, vUpNeg) - 180;
		if (tVec.x > 0) collideTargetAngle *= -1;
		
		// Starts invulnerability right after the snap.
		StartBlink();
	}

	float collideTargetAngle;
	Vector3 closePoint;

	private void ResetToWarpPosition()
	{
		DragonNodeBehaviour[] dragonNodeBehaviours = gameObject.GetComponentsInChildren<DragonNodeBehaviour>();
		
		foreach(DragonNodeBehaviour c in dragonNodeBehaviours)
		{
			// Uses the snapshot from Awake.
			c.transform.localRotation = originR[c.id];
			c.transform.position = originP[c.id];
		}
	}

	Shader shaderBlinking;
	Renderer [] renderers;

	private void SetRenderersColor()
	{
		for(int i = 0; i< renderers.Length; i ++)
		{	
			// Reading .material gives each renderer its own material instance, so the tint does
			// not touch shared materials.
			renderers[i].material.color = blinkingCollideColor;
		}
	}

	bool blinking;

	public bool Blinking
	{
		get { return blinking; }
	}

	float dAcum;	
	float blinkTime;

	/// <summary>
	/// Blinking lasts five seconds of blinkTime, grants invulnerability and moves the dragon 20
	/// units closer to the camera.
	/// </summary>
	public void StartBlink()
	{
		for(int i = 0; i< renderers.Length; i ++)
		{	
			renderers[i].material.shader = shaderBlinking;
		}

		blinking = true;		
		dAcum = 0.5f;
		blinkTime = 0f;
		
		invulnerability = true;

		SetZOffsetBlink(-20f);
	}

	public void EndBlink()
	{
		blinking = false;

		invulnerability = false;
		
		ResetZOffsetBlink();
	}

	private void SetBlinkColor(float colorVal)
	{
		// Snaps alpha to fully hidden or fully shown; exactly 0.5 stays 0.5.
		if(colorVal < 0.5)
		{
			colorVal = 0;
		}

		if(colorVal > 0.5)
		{
			colorVal = 1;
		}

		
		blinkColor = blinkingCollideColor;
		blinkColor.a = colorVal;
		
		for(int i=0 ; i< renderers.Length; i++)
		{
			renderers[i].material.color = blinkColor;
		}

		if(SpritePoolDragons.instance != null)
		{
			SpritePoolDragons.instance.SetColor(blinkColor);
		}
	}

	float blinkRate;

	private void UpdateBlink()
	{
		// Reaches 1 after five seconds.
		blinkTime += Time.deltaTime / 5;

		// blinkRate scales how fast dAcum grows. PingPong folds dAcum into 0..1, so a higher rate
		// toggles visibility faster.
		blinkRate = AnimationFunctions.easeInQuad(4, 10, blinkTime);
		
		dAcum += Time.deltaTime * blinkRate;
		SetBlinkColor(Mathf.PingPong(dAcum, 1));
		
		if(blinkTime >= 1)
		{
			EndBlink();
		}
	}

	private int closeColIndex;
	private Vector3 closeHead;

	public void DoResetGameByMapCollision()
	{
		resetGameByMapCollision = true;
	}

	public void DoResetGameByBlockingCollision()
	{
		// Restarts the fade that Update uses to go to the menu.
		collideScale = 0f;
		resetGameByBlockingCollision = true;
	}
	
	//ATTACK

	public void StartAttack()
	{
	}

	public void Attack(ICollisionChecker collisionChecker)
	{
		// Entities and blocking objects are tested with the same checker.
		entityManager.AttackCheck(collisionChecker);
		GameDependencies.blockingLocator.Check(collisionChecker);
	}

	//ATTRACT

	public void StartAttract(ICollisionChecker collisionChecker)
	{
		// The head sprite plays its magnet animation while attracting and goes back to a random
		// head animation in StopAttract.
		if(SpritePoolDragons.instance != null)
		{
			SpritePoolDragons.instance.PlayMagnetAnim();
		}

		entityManager.StartAttract(collisionChecker);
	}
	
	public void StopAttract(ICollisionChecker collisionChecker)
	{
		if(SpritePoolDragons.instance != null)
		{
			SpritePoolDragons.instance.PlayRandomHeadAnim();
		}

		entityManager.StopAttract(collisionChecker);
	}

	public bool Colliding
	{
		get { return colliding; }
	}

	public void OnBlockingCollision()
	{
	}

	private void OnDrawGizmos()
	{
		if (map == null || t == null)
			return;
	}

	/// <summary>
	/// Draws a red sphere at the head's nearest column point and green spheres at the follower
	/// placement points, using a 0.001 tolerance.
	/// </summary>
	private void DrawAuxGizmosPointsOnCurve()
	{
		map.ClosestPointColumn(headT.position, out closeHead, out closeColIndex);

		overP = map.PointsOver(headT.position, closeColIndex, maxLength-1, distances, 0.001f);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(closeHead, 0.15f);

		Gizmos.color = Color.green;
		for(int i=0; i < overP.Length; i++)
		{		
			Gizmos.DrawWireSphere(overP[i], 0.15f);
		}
	}
}
