/*
 * Spawns rows of obstacle pieces across hole paths, scrolls them downward and resolves hits. Each
 * path column gets a MapColumnActiveSpacer whose OnDistance callback lays a row of pooled Blocking
 * pieces between two hole corners. Actualize then moves every live piece by deltaY, recycles
 * pieces that pass below y -1 and tests their circles against the dragon's collision nodes, while
 * Check tests them against an external ICollisionChecker. A hit removes the whole row sharing the
 * struck piece's rowId. Start must run after GameDependencies.dragon and hMap are set.
 */
using UnityEngine;

public class BlockingLocator : MonoBehaviour
{
	public delegate void OnTutorialBlockingCollisionStart();
	public OnTutorialBlockingCollisionStart OnTutorialBlockingCollisionStartCallback;

	public delegate void OnTutorialBlockingDestroy();
	public OnTutorialBlockingDestroy OnTutorialBlockingDestroyCallback;

	public int cantSwitchers = 100;
	public Material blockingsMaterial;
	public TextAsset blockingsDefinition;
	private BlockingDefinitionParser blockingDefParser;

	public TileSet tileSet;

	public DynamicMap map;
	public HoleMap hMap;
	const int cant = 300;
	const float maxAngle = 45;
	/// <summary>
	/// Fixed pool: slots below last are live and the rest are spare. Each live Blocking's index
	/// matches its slot, so ReleaseBlock can swap it out in constant time.
	/// </summary>
	Blocking[] blockings = new Blocking[cant];
	float posZ = GameUtil.blockingsZ;

	/// <summary>
	/// Radius given to every piece OnDistance spawns, replacing the Blocking default of 1.5.
	/// </summary>
	float normalTypeRadius = 64;

	DragonController worm;

	int last;
	int i;
	int j;
	int k;

	Vector3[] collPositions;
	int collLength;
	bool collide;

	TileSet.Tile blockTile;

	Vector3 tmpRotation = Vector3.zero;

	float yRandomFactor;
	
    bool zPositiveOrder;

	MapColumnActiveSpacer[] spacer;

	void TutorialBlockingCollisionStart()
	{
		if (OnTutorialBlockingCollisionStartCallback != null)
		{
			OnTutorialBlockingCollisionStartCallback();
		}
	}

	void TutorialBlockingDestroy()
	{
		if (OnTutorialBlockingDestroyCallback != null)
		{
			OnTutorialBlockingDestroyCallback();
		}
	}

	void Awake()
	{
		GameDependencies.blockingLocator = this;

		if(map == null)
		{
			Debug.LogError("DynamicMap2 not set");
		}
		if(hMap == null)
		{
			Debug.Log("HoleMap not set");
		}

		for(i=0; i<cant; i++)
		{
			blockings[i] = new Blocking();
		}

		collidePos.x = 0;
		penetration.x = 0;
	}
	
	void Start()
	{
		// The worm is the run's dragon.
		worm = GameDependencies.dragon;
		collLength = worm.collisions.Length;
		collPositions = new Vector3[collLength];

		tileSet = new TileSet();
		tileSet.Create("blockingsTileSet", blockingsMaterial, 
			blockingsDefinition, null);

		blockingDefParser = new BlockingDefinitionParser();
		blockingDefParser.Start(blockingsDefinition);

		blockTile = tileSet.tiles[tileSet.GetIndexFromId("block01")];

		blockWidth = blockingDefParser.blockWidth;
		yRandomFactor = blockingDefParser.yRandomFactor;
        zPositiveOrder = blockingDefParser.zPositiveOrder;

		spacer = new MapColumnActiveSpacer[HoleMap.maxPaths];
		
		// Each hole path gets one spacer, which calls OnDistance at a Distance of 500 as its
		// column scrolls.
		for(i=0; i<HoleMap.maxPaths; i++)
		{
			spacer[i] = new MapColumnActiveSpacer();
			spacer[i].Start();
			spacer[i].SetColumn(hMap.columns[i]);
			spacer[i].Distance = 500;
			spacer[i].debug = false;
			spacer[i].OnDistance = OnDistance;
		}
	}

	Blocking GetBlock()
	{
		// With all 300 slots live, the error is logged and the array read that follows throws.
		if(last >= cant)
		{
			Debug.LogError("Index for block not found");
		}

		Blocking block = blockings[last];
		block.index = last;
		last++;


		return block;
	}

	int toReleaseIndex;
	Blocking tmpBlocking;
	BlockingType collideType;
	void ReleaseBlock(Blocking b)
	{
		// Swap-remove: the last live piece moves into the freed slot and the released object is
		// parked just past the new last. For example, with last at 5, releasing slot 1 puts the
		// piece from slot 4 into slot 1 and the released one in slot 4. Callers iterating upward
		// must therefore step their index back to visit the moved piece.
		toReleaseIndex = b.index;
		last--;

		blockings[toReleaseIndex] = blockings[last];
		blockings[toReleaseIndex].index = toReleaseIndex;

		blockings[last] = b;
	}

	Vector3 tmpCollPos;
	DragonNodeCollision tmpColl;

	bool noCollide = false;
	float noCollideTime = 3;
	float noCollideCount = 0;
	
	
	int collideId;
	Vector3 collidePos;
	Vector3 penetration;
	public void Actualize(float deltaY)
	{
		for(i=0; i<HoleMap.maxPaths; i++)
		{
			spacer[i].Actualize(deltaY);
		}

		for(i=0; i<last; i++)
		{
			tmpBlocking = blockings[i];
			tmpBlocking.switcher.position.y -= deltaY;
			tmpBlocking.switcher.transform.position = tmpBlocking.switcher.position;

			// Pieces that scroll below y -1 return their switcher to the pool, and i-- revisits
			// the slot that now holds the swapped-in piece.
			if(tmpBlocking.switcher.position.y < -1)
			{
				SwitcherPool.instance.Release(tmpBlocking.switcher);
				ReleaseBlock(blockings[i]);
				i--;
			}
		}

		// While noCollide is set, collision tests are skipped until noCollideCount reaches
		// noCollideTime seconds.
		if(noCollide)
		{
			noCollideCount += Time.deltaTime;
			if(noCollideCount >= noCollideTime)
			{
				noCollide = false;
			}
			return;
		}

		

		//revisar colision
		for(i=0; i<collLength; i++)
		{
			collPositions[i] = worm.collisionsT[i].position;
		}

		collide = false;
		for(i=0; i<last; i++)
		{
			tmpBlocking = blockings[i];
			for(j=0; j<collLength; j++)
			{
				tmpCollPos = collPositions[j];
				tmpColl = worm.collisions[j];

				vecDist.x = tmpBlocking.switcher.position.x-tmpCollPos.x;
				vecDist.y = tmpBlocking.switcher.position.y-tmpCollPos.y;
				// Squared distances avoid a square root. With piece radius 64 and node radius 20
				// the limit is 84² = 7056, so an offset of (50, 60), giving 6100, counts as a hit.
				// Only the last hit found sets collideId and collideType.
				if(vecDist.x*vecDist.x+vecDist.y*vecDist.y < (tmpBlocking.radius+tmpColl.radius)*(tmpBlocking.radius+tmpColl.radius))
				{
					collide = true;
					collideId = tmpBlocking.rowId;
					collideType = tmpBlocking.type;
				}
			}
		}

		if(collide)
		{
			// A tutorial piece only raises the start callback and stays in place. Any other hit
			// removes every piece of its row. Impact feedback at the head with z reduced by 20,
			// plus a camera shake, follow only when the dragon is not invulnerable.
			if(collideType == BlockingType.TUTORIAL)
			{
				TutorialBlockingCollisionStart();
			}
			else
			{
				for(k=0; k<last; k++)
				{
					tmpBlocking = blockings[k];

					if(tmpBlocking.rowId == collideId)
					{
						frame.position.x = tmpBlocking.switcher.position.x;
						frame.position.y = tmpBlocking.switcher.position.y;
						frame.position.z = tmpBlocking.switcher.position.z;

						SwitcherPool.instance.Release(tmpBlocking.switcher);
						ReleaseBlock(tmpBlocking);
						k--;
					}
				}

				if(!worm.Invulnerability)
				{
					frame.position.x = worm.headT.position.x;
					frame.position.y = worm.headT.position.y;
					frame.position.z = worm.headT.position.z-20;
					
					Feedback.instance.Get(FeedIndexer.indexImpact, frame);
					CamShake.instance.Shake();
				}
			}
		}
	}
	

	Feedback.Frame frame = new Feedback.Frame();
	public void Check(ICollisionChecker collisionChecker)
	{
		collide = false;
		
		for(i=0; i<last; i++)
		{
			tmpBlocking = blockings[i];
			// The checker decides a hit from each piece's centre and radius; as in Actualize, only
			// the last hit's row and type are kept.
			if(collisionChecker.CheckCircleCollision(tmpBlocking.switcher.position, tmpBlocking.radius, out collidePos, out penetration))
			{
				collide = true;
				collideId = tmpBlocking.rowId;
				collideType = tmpBlocking.type;
			}
		}
		
		if(collide)
		{
			// Unlike Actualize, a tutorial hit here raises the destroy callback, and its row is
			// still removed below.
			if(collideType == BlockingType.TUTORIAL)
			{
				TutorialBlockingDestroy();
			}

			frame.position.x = worm.headT.position.x;
			frame.position.y = worm.headT.position.y;
			frame.position.z = worm.headT.position.z;

			for(k=0; k<last; k++)
			{
				tmpBlocking = blockings[k];
				if(tmpBlocking.rowId == collideId)
				{
					frame.position.x = tmpBlocking.switcher.position.x;
					frame.position.y = tmpBlocking.switcher.position.y;
					frame.position.z = tmpBlocking.switcher.position.z;

					SwitcherPool.instance.Release(tmpBlocking.switcher);
					ReleaseBlock(tmpBlocking);
					k--;
				}
			}
		}
		
	}


	[HideInInspector]
	public int blockingStepsDelta = 3;
	[HideInInspector]
	public float blockingChance = 1;

	int rowCounter;
	float rValue;

	Vector3 angleVec = Vector3.zero;
	Vector2 vecDist = new Vector2();

	Vector3 lPos = new Vector3();
	Vector3 rPos = new Vector3(); 

	DynamicMap.Block vbl;
	DynamicMap.Block vbr;
	
	float xStep;
	float yStep;
	float stepChance;

	int blockIndex;

	float module;
	float angleVecLength;
	float blockWidth;
	int blockingsCount = 6;

	float cosAngle;
	float sinAngle;
	float angle;

	float zStep;
	void OnDistance(HoleInfo info)
	{

		// Rows spawn with probability blockingChance: at 0.3, about three calls in ten continue.
		rValue = UnityEngine.Random.value;
		if(rValue >= blockingChance)
		{
			return;
		}

		

		// When both hole edges lean left going up (top x below bottom x), the row runs from
		// bottomRight to topLeft. When both lean right, it runs from topRight to bottomLeft.
		// Otherwise it runs straight across from topRight to topLeft.
		if((info.topRight.x - info.bottomRight.x) < 0 && (info.topLeft.x - info.bottomLeft.x) < 0)
		{
			lPos.x = info.bottomRight.x;
			lPos.y = info.bottomRight.y;


			rPos.x = info.topLeft.x;
			rPos.y = info.topLeft.y;
		}
		else if((info.topRight.x - info.bottomRight.x) > 0 && (info.topLeft.x - info.bottomLeft.x) > 0)
		{
			lPos.x = info.topRight.x;
			lPos.y = info.topRight.y;

			rPos.x = info.bottomLeft.x;
			rPos.y = info.bottomLeft.y;
		}
		else
		{
			lPos.x = info.topRight.x;
			lPos.y = info.topRight.y;

			rPos.x = info.topLeft.x;
			rPos.y = info.topLeft.y;
		}

		// angleVec becomes the step between neighbouring pieces: the corner-to-corner direction,
		// normalised and then scaled to blockWidth.
		angleVec.x = rPos.x - lPos.x;
		angleVec.y = rPos.y - lPos.y;
		angleVecLength = angleVec.magnitude;
		angleVec.x /= angleVecLength;
		angleVec.y /= angleVecLength;
		
		angleVec.x *= blockWidth;
		angleVec.y *= blockWidth;

		// Vector3.Angle is unsigned, so the sign is set by whether the row descends, giving each
		// piece's Z rotation.
		angle = Vector3.Angle(angleVec, Vector3.right);
		if(rPos.y < lPos.y)
		{
			angle *= -1;
		}

		// The piece count is the row length over blockWidth, rounded to nearest. Length 350 with
		// width 100 gives 3, plus 1 for the remainder of 50, and the inclusive loop then places 5
		// pieces at steps 0 to 4.
		module = angleVecLength%blockWidth;
		blockingsCount = (int)(angleVecLength/blockWidth);
		if(module >= blockWidth*0.5f)
		{
			blockingsCount++;
		}

		zStep = posZ;
		for(j=0; j <= blockingsCount; j++)
		{
			Blocking block = GetBlock();
			block.rowId = rowCounter;
			block.type = BlockingType.NORMAL;
			block.radius = normalTypeRadius;
			block.switcher = SwitcherPool.instance.Get();

			block.switcher.position.x = lPos.x + (j * angleVec.x);
			// Each piece's y is jittered by up to half of yRandomFactor in either direction.
			block.switcher.position.y = lPos.y + (j * angleVec.y) + ((UnityEngine.Random.value-0.5f)*yRandomFactor);
            block.switcher.position.z = zStep;

            // Successive pieces differ in z by 0.001 so that overlapping pieces keep a fixed draw
            // order, with the direction chosen by zPositiveOrder.
            if (zPositiveOrder)
            {
                zStep += 0.001f;
            }
            else
            {
                zStep -= 0.001f;
            }
			
			//set transform parameters
			block.switcher.transform.position = block.switcher.position;

			tmpRotation.z = angle;
			block.switcher.rotation.eulerAngles = tmpRotation;
			block.switcher.transform.rotation = block.switcher.rotation;
			
			
			
			//set mesh parameters
			block.switcher.filter.sharedMesh = blockTile.mesh;
			block.switcher.renderer.sharedMaterial = blockTile.material;
		}
		// Every piece from this call shares rowCounter as its rowId, which is how a hit removes
		// the whole row.
		rowCounter++;
	}


	void OnDrawGizmos()
	{
		if(spacer != null)
		{
			for(i=0; i<spacer.Length; i++)
			{
				spacer[i].OnDrawGizmos();
			}
		}

		for(i=0; i<last; i++)
		{
			Utils.DrawXYCircleGizmo(blockings[i].switcher.position, blockings[i].radius, Color.blue);
		}
	}
}
