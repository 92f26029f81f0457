/*
 * Builds one mesh of up to blockCount textured quads that share a single material, and places
 * atlas frames into it at a position and angle. Start allocates the vertex, normal, UV and index
 * arrays, fills the fixed triangle list, parses the atlas description, and then raises the
 * frames-loaded callback. Get and both GetFrame overloads fill the next free quad slot. Release
 * removes a slot and moves later quads down so that the used slots stay packed at the front. Edits
 * only change the arrays in memory until Actualize copies vertices and UVs into the mesh.
 */
using UnityEngine;

public class MeshPool : MonoBehaviour 
{



	private MeshFilter mFilter;
	private MeshRenderer mRenderer;
	private Mesh mesh;
	
	/// <summary>
	/// Shared with callers and edited in place: Get, GetFrame and Release write here, and Actualize
	/// hands the same array to the mesh.
	/// </summary>
	[HideInInspector]
	public Vector3[] vertices;
	private Vector3[] normals;
	public Vector2[] uvs;
	private int vertexCount;
	
	private int[] indices;
	private int indexCount;
	
	public Material material;
	
	[HideInInspector]
	public int last;
	/// <summary>
	/// Capacity in quads, read only in Start. Changing it later does not resize the arrays.
	/// </summary>
	public int blockCount = 50;
	/// <summary>
	/// Each slot i sits at z = i * depthStep, so with the defaults slot 49 is at z 0.49. Later
	/// slots therefore lie at greater z.
	/// </summary>
	public float depthStep = 0.01f;
	
	public TextAsset frames;
	
	[HideInInspector]
	public Atlas atlas;
	
	public delegate void OnFramesLoadedDelegate();
	/// <summary>
	/// Called once at the end of Start, after the atlas exists. Handlers added after Start has run
	/// are not called.
	/// </summary>
	public OnFramesLoadedDelegate onFramesLoadedDel;
	
	public void OnFramesLoaded()
	{
		if(onFramesLoadedDel != null)
			onFramesLoadedDel();
	}
	
	
	
	void Start () {
		
		// Makes sure the instance exists before Get reads Randomizer.instance.
		Randomizer.GetInstance();
		mFilter = gameObject.AddComponent<MeshFilter>();
		mRenderer = gameObject.AddComponent<MeshRenderer>();
		mRenderer.material = material;
		mesh = new Mesh();
		
		// Four corners and six indices (two triangles) per quad. For 50 blocks that is 200
		// vertices and 300 indices.
		vertexCount = blockCount * 4;
		vertices = new Vector3[vertexCount];
		normals = new Vector3[vertexCount];
		uvs = new Vector2[vertexCount];
		
		indexCount = blockCount * 6;
		indices = new int[indexCount];
		
		Vector3 normal = new Vector3(0,0,1);
		
		// Quad i uses triangles (4i, 4i+3, 4i+1) and (4i, 4i+2, 4i+3). Corner 0 is the
		// pivot-relative origin, 1 is offset by width, 2 by height and 3 by both, which matches
		// the order Get writes them in. For i = 2 the indices are 8,11,9 and 8,10,11.
		for(int i = 0; i < blockCount; i++)
		{
			indices[i * 6] = i * 4;
			indices[i * 6 + 1] = i * 4 + 3;
			indices[i * 6 + 2] = i * 4 + 1;
			
			indices[i * 6 + 3] = i * 4;
			indices[i * 6 + 4] = i * 4 + 2;
			indices[i * 6 + 5] = i * 4 + 3;
			
			// All four corners of an unused quad start at the same point, so the quad has no area
			// and draws nothing.
			vertices[i * 4].x = 0;
			vertices[i * 4].y = 0;
			vertices[i * 4].z = i * depthStep;
			
			vertices[i * 4 + 1].x = 0;
			vertices[i * 4 + 1].y = 0;
			vertices[i * 4 + 1].z = i * depthStep;
			
			vertices[i * 4 + 2].x = 0;
			vertices[i * 4 + 2].y = 0;
			vertices[i * 4 + 2].z = i * depthStep;
			
			vertices[i * 4 + 3].x = 0;
			vertices[i * 4 + 3].y = 0;
			vertices[i * 4 + 3].z = i * depthStep;
			
			
			normals[i * 4] = normal;
			normals[i * 4 + 1] = normal;
			normals[i * 4 + 2] = normal;
			normals[i * 4 + 3] = normal;
			
		}
		
		last = 0;
		
		
		// The parser reads the frame rectangles from the text asset against the material's main
		// texture. Only the resulting frame array is kept in the Atlas.
		AtlasParser parser = new AtlasParser(material.mainTexture);
		parser.Start(frames);
		atlas = new Atlas();
		atlas.SetFrames(parser.frames.ToArray());
		
		parser = null;
		
		// Normals and triangles are set only here. Actualize resends only vertices and UVs,
		// because slot layout and facing never change.
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uvs;
		mesh.triangles = indices;
		
		
		mFilter.mesh = mesh;
		
		// The box is set explicitly and is not recomputed when Get or Release move quads.
		mesh.bounds = new Bounds(new Vector3(0, 850, 0), new Vector3(1000, 2000, 0));
		z = 0;
		
		OnFramesLoaded();
	}
	
	/// <summary>
	/// Scratch fields reused by Get, GetFrame and Release so that no locals are allocated per call.
	/// Because of this the methods are not reentrant.
	/// </summary>
	int index;
	
	int vertexPlace;
	float cos, sin;
	float vx, vy;
	Atlas.Frame frame;
	int indexAngle;
	public void Get(float x, float y, float angle)
	{
		// When all blockCount slots are used, the request is dropped with no signal to the caller.
		if(last > blockCount - 1)
		{
			return;
		}
		
		// Lookup tables are indexed in tenths of a degree, so an angle of -45 gives index 450; a
		// positive angle wraps round the table, so 45 gives index 3150.
		indexAngle = ((int)(-angle * 10) % 3600 + 3600) % 3600;
		
		cos = MathEx.cos[indexAngle];
		sin = MathEx.sin[indexAngle];
		
		
		// Picks a frame from the atlas at random rather than one the caller chooses.
		index = Randomizer.instance.randomInt % atlas.frameCount;
		
		frame = atlas.frames[index];
		
		// Depth follows the slot, not the call order. A quad placed after a Release can take a
		// lower slot and so a lower z.
		z = last * depthStep;
		
		vertexPlace = last * 4;
		
		// Corner offsets are measured from the frame's pivot. For a frame 10 wide with pivotU 5,
		// corner 0 gets vx -5 and corner 1 gets vx 5. Each offset is rotated with the table values
		// and added to (x, y).
		vx = -frame.pivotU;
		vy = -frame.pivotV;
		
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.startU;
		uvs[vertexPlace].y = frame.startV;
		
		vertexPlace++;
		vx = frame.width - frame.pivotU;
		vy = -frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.endU;
		uvs[vertexPlace].y = frame.startV;
		
		vertexPlace++;
		vx = -frame.pivotU;
		vy = frame.height - frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.startU;
		uvs[vertexPlace].y = frame.endV;
		
		vertexPlace++;
		vx = frame.width - frame.pivotU;
		vy = frame.height - frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.endU;
		uvs[vertexPlace].y = frame.endV;
		
		last++;
		
		
	}
	
	
	
	/// <summary>
	/// Same as Get, but the caller picks the atlas frame by its position in atlas.frames.
	/// </summary>
	public void GetFrame(float x, float y, float angle, int iFrame)
	{
		if(last > blockCount - 1)
		{
			return;
		}
		
		indexAngle = ((int)(-angle * 10) % 3600 + 3600) % 3600;
		
		cos = MathEx.cos[indexAngle];
		sin = MathEx.sin[indexAngle];
		
		frame = atlas.frames[iFrame];
		
		z = last * depthStep;
		
		vertexPlace = last * 4;
		
		vx = -frame.pivotU;
		vy = -frame.pivotV;
		
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.startU;
		uvs[vertexPlace].y = frame.startV;
		
		vertexPlace++;
		vx = frame.width - frame.pivotU;
		vy = -frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.endU;
		uvs[vertexPlace].y = frame.startV;
		
		vertexPlace++;
		vx = -frame.pivotU;
		vy = frame.height - frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.startU;
		uvs[vertexPlace].y = frame.endV;
		
		vertexPlace++;
		vx = frame.width - frame.pivotU;
		vy = frame.height - frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.endU;
		uvs[vertexPlace].y = frame.endV;
		
		last++;
		
		
	}
	
	/// <summary>
	/// Takes the frame values directly, so it needs no atlas lookup. The parameter hides the
	/// scratch field of the same name.
	/// </summary>
	public void GetFrame(float x, float y, float angle, Atlas.Frame frame)
	{
		if(last > blockCount - 1)
		{
			return;
		}
		
		indexAngle = ((int)(-angle * 10) % 3600 + 3600) % 3600;
		
		cos = MathEx.cos[indexAngle];
		sin = MathEx.sin[indexAngle];
		
		z = last * depthStep;
		
		vertexPlace = last * 4;
		
		vx = -frame.pivotU;
		vy = -frame.pivotV;
		
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.startU;
		uvs[vertexPlace].y = frame.startV;
		
		vertexPlace++;
		vx = frame.width - frame.pivotU;
		vy = -frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.endU;
		uvs[vertexPlace].y = frame.startV;
		
		vertexPlace++;
		vx = -frame.pivotU;
		vy = frame.height - frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.startU;
		uvs[vertexPlace].y = frame.endV;
		
		vertexPlace++;
		vx = frame.width - frame.pivotU;
		vy = frame.height - frame.pivotV;
		vertices[vertexPlace].x = x + vx * cos + vy * sin;
		vertices[vertexPlace].y = y + vy * cos - vx * sin;
		vertices[vertexPlace].z = z;
		uvs[vertexPlace].x = frame.endU;
		uvs[vertexPlace].y = frame.endV;
		
		last++;
		
		
	}
	
	int placeCurrent, placeLast;
	/// <summary>
	/// Takes out slot index and copies every later quad down one slot. Any slot number a caller
	/// holds above index then points to a different quad; for example, after Release(2), the quad
	/// that was in slot 5 is in slot 4.
	/// </summary>
	public void Release(int index)
	{
		// Does nothing when the pool is empty or the index is past the used slots.
		if(last < 1 || index > last - 1)
		{
			return;
		}
		
		placeCurrent = index * 4;
		placeLast = (last - 1) * 4;
		
		for(i = index; i < last - 1; i++)
		{
			placeCurrent = i * 4;
			placeLast = (i + 1) * 4;
			
			// A shifted quad takes the depth of its new slot.
			vertices[placeCurrent].x = vertices[placeLast].x;
			vertices[placeCurrent].y = vertices[placeLast].y;
			vertices[placeCurrent].z = i * depthStep;
			
			vertices[placeCurrent + 1].x = vertices[placeLast + 1].x;
			vertices[placeCurrent + 1].y = vertices[placeLast + 1].y;
			vertices[placeCurrent + 1].z = i * depthStep;
			
			vertices[placeCurrent + 2].x = vertices[placeLast + 2].x;
			vertices[placeCurrent + 2].y = vertices[placeLast + 2].y;
			vertices[placeCurrent + 2].z = i * depthStep;
			
			vertices[placeCurrent + 3].x = vertices[placeLast + 3].x;
			vertices[placeCurrent + 3].y = vertices[placeLast + 3].y;
			vertices[placeCurrent + 3].z = i * depthStep;
			
			uvs[placeCurrent].x = uvs[placeLast].x;
			uvs[placeCurrent].y = uvs[placeLast].y;
			
			uvs[placeCurrent + 1].x = uvs[placeLast + 1].x;
			uvs[placeCurrent + 1].y = uvs[placeLast + 1].y;
			
			uvs[placeCurrent + 2].x = uvs[placeLast + 2].x;
			uvs[placeCurrent + 2].y = uvs[placeLast + 2].y;
			
			uvs[placeCurrent + 3].x = uvs[placeLast + 3].x;
			uvs[placeCurrent + 3].y = uvs[placeLast + 3].y;
		}
		
		// placeLast now points at the old last used slot whether or not the loop ran. Zeroing its
		// x, y and UVs collapses it like an unused quad.
		vertices[placeLast].x = 0;
		vertices[placeLast].y = 0;
		vertices[placeLast + 1].x = 0;
		vertices[placeLast + 1].y = 0;
		vertices[placeLast + 2].x = 0;
		vertices[placeLast + 2].y = 0;
		vertices[placeLast + 3].x = 0;
		vertices[placeLast + 3].y = 0;
		
		uvs[placeLast].x = 0;
		uvs[placeLast].y = 0;
		uvs[placeLast + 1].x = 0;
		uvs[placeLast + 1].y = 0;
		uvs[placeLast + 2].x = 0;
		uvs[placeLast + 2].y = 0;
		uvs[placeLast + 3].x = 0;
		uvs[placeLast + 3].y = 0;
		
		last--;
		
	}
	
	
	float z;
	int i;
	public void Actualize()
	{
		// Must be called after Get, GetFrame or Release for those changes to reach the rendered
		// mesh. It copies both full arrays regardless of how many slots are in use.
		mesh.MarkDynamic();
		mesh.vertices = vertices;
		
		
		mesh.uv = uvs;
	
	}
	
}
