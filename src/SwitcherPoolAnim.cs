/*
 * Plays frame-by-frame animations on pooled switchers by changing the mesh and material each one
 * shows. Create reads the animation definitions from a text asset and resolves each frame id to a
 * tile of the given TileSet. Start allocates the animation slots, AddAnim takes one for a
 * switcher, and ReleaseAnim frees it with a swap from the end. Update advances each active
 * animation with scaled time, wraps it, and applies the current tile.
 */
using UnityEngine;

public class SwitcherPoolAnim : MonoBehaviour 
{
	public int animsCant = 200;
	
	
	
	
	/// <summary>
	/// Number of active animations, packed in anims[0..last-1].
	/// </summary>
	private int last = 0;
	
	
	private SwitcherMeshAnim[] anims;
	private TileSet tileSet;
	
	private AnimParser parser;
	
	
	void Start()
	{
		anims = new SwitcherMeshAnim[animsCant];
		for(int i = 0; i < anims.Length; i++)
		{
			anims[i] = new SwitcherMeshAnim();
		}
		last = 0;
	}
	
	
	private SwitcherAnimDefinition[] definitions;
	
	
	public TextAsset animDefinitions;
	public void Create(TileSet tileSet)
	{
		this.tileSet = tileSet;
		
		
		parser = new AnimParser();
		parser.Start(animDefinitions);
		
		definitions = new SwitcherAnimDefinition[parser.definitions.Count];
		
		
		for(int i = 0; i < parser.definitions.Count; i++)
		{
			definitions[i] = new SwitcherAnimDefinition();
			definitions[i].id = parser.definitions[i].id;
			definitions[i].fps = parser.definitions[i].fps;
			definitions[i].totalFrames = parser.definitions[i].framesIds.Length;
			// Loop length in seconds. For example, 12 frames at 24 fps gives 0.5 s.
			definitions[i].totalTime = (float)definitions[i].totalFrames / parser.definitions[i].fps;
			definitions[i].tiles = new TileSet.Tile[definitions[i].totalFrames];
			
			for(int f = 0; f < definitions[i].totalFrames; f++)
			{
				// Each frame id is resolved to its tile once here, so Update only does array
				// lookups.
				definitions[i].tiles[f] = this.tileSet.tiles[tileSet.GetIndexFromId(parser.definitions[i].framesIds[f])];
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Linear search that returns the first definition with the given id, or null.
	/// </summary>
	private SwitcherAnimDefinition GetAnimDefinitionById(string id)
	{
		for(int i = 0; i < definitions.Length; i++)
		{
			if(definitions[i].id == id)
			{
				return definitions[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Takes the next free slot with no bounds check, so more than animsCant live animations
	/// overflow the array; an id with no definition takes no slot and gives null.
	/// </summary>
	public SwitcherMeshAnim AddAnim(SwitcherPool.Switcher switcher, string id)
	{
		anims[last].animDef = GetAnimDefinitionById(id);
		if(anims[last].animDef == null)
		{
			Debug.LogError(id + " anim definition not found");
			return null;
		}
		anims[last].currTime = 0;
		anims[last].currFrame = 0;
		anims[last].switcher = switcher;
		anims[last].index = last;
		
		last++;
		
		
		return anims[last - 1];
	}
	
	private int toRelease = 0;
	/// <summary>
	/// Swap-remove as in SwitcherPool: the last active animation moves into the freed slot, and its
	/// index is updated. The anim's own index must still be current.
	/// </summary>
	public void ReleaseAnim(SwitcherMeshAnim anim)
	{
		toRelease = anim.index;
		last--;
		
		anims[toRelease] = anims[last];
		anims[toRelease].index = toRelease;
		
		anims[last] = anim;
		
		
		
	}
	
	
	private float dt;
	private SwitcherMeshAnim tmpAnim;
	private TileSet.Tile tmpTile;
	private int i;
	void Update()
	{
		dt = Time.deltaTime * TimeScale.scale;
		
		for(i = 0; i < last; i++)
		{
			tmpAnim = anims[i];
			tmpAnim.currTime += dt;
			
			// Wrapping keeps currTime below totalTime, so currFrame stays in range. For example,
			// at 0.5 s and 24 fps, a time of 0.51 becomes 0.01, which is frame 0.
			while(tmpAnim.currTime >= tmpAnim.animDef.totalTime)
			{
				tmpAnim.currTime -= tmpAnim.animDef.totalTime;
				
				
			}
			
			tmpAnim.currFrame = (int)(tmpAnim.currTime * tmpAnim.animDef.fps);
			
			
			tmpTile = tmpAnim.animDef.tiles[tmpAnim.currFrame];
			// Changes the shared mesh and material on each Update even if the frame did not
			// change.
			tmpAnim.switcher.filter.sharedMesh = tmpTile.mesh;
			tmpAnim.switcher.renderer.sharedMaterial = tmpTile.material;
			
		}
		
	}
	
	
	
}
