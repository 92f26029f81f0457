/*
 * Builds a scrolling strip mesh from the open gaps between the paths of a HoleMap, and derives
 * collision data for each gap. Init allocates a fixed grid of Block rows, a vertex layout and a
 * triangle index buffer once; after that only vertex positions and UVs change. For each new map
 * line, SetBlocksAtNewLine (via GenGeometryBlocks) shifts every row down one step and fills the
 * top row from the map's newest column edges. It also settles collision flags and edge normals for
 * the row below and gives the bordering columns their edges. SetGeometry (via SetGeometryBlocks)
 * then writes that second-from-top row's quads, uploads alternate between two meshes, and
 * Actualize primes all rows on its first call and follows the map's position.
 */
using UnityEngine;

public class DynamicMap : MonoBehaviour {

	public delegate void MapUpdateDelegate();
	/// <summary>
	/// Raised at the end of each SetGeometryBlocks, after the new vertices are on the displayed
	/// mesh.
	/// </summary>
	public MapUpdateDelegate MapUpdated;

	/// <summary>
	/// Set to the private extrude width in Init so other code can read how far border quads stick
	/// out.
	/// </summary>
	public static float borderExtrude = 0;

	public BlockRow[] blockRows;

	public int BlockWidth {
		get { return blockWidth; }
	}

	public int BlockHeight {
		get { return blockHeight; }
	}

	[HideInInspector] public Vector3 position = Vector3.zero;

	/// <summary>
	/// Pushes the two outer blocks of every row this far beyond the map's total width on either
	/// side.
	/// </summary>
	public static float widthOffset = 2000f;

	public HoleMap Map{ get{ return map;} set{ map = value;}}
	private MeshFilter mFilter;
	private MeshRenderer mRenderer;
	private Mesh meshA;
	private Mesh meshB;
	private Vector3[] vertices;
	private Vector3[] normals;
	private Vector2[] uvs;
	private int vertexCount;
	private int vertexWidth;
	private int vertexBlockRow;
	private int[] indices;
	private int indexCount;
	private int blockWidth;
	private int blockHeight;
	public Material material;
	public Block[] visibleBlocks = new Block[HoleMap.maxPaths + 1];
	public delegate void NewPointDelegate(float x1, float y1, float x2, float y2, bool right);
	/// <summary>
	/// Receives one border edge as its bottom point (x1, y1) and top point (x2, y2); right is true
	/// for a block's right edge and false for its left edge. Only visible blocks report, and the
	/// outermost edge on each side of a row is skipped.
	/// </summary>
	public NewPointDelegate onBorder;

	private int count;
	private int length;
	/// <summary>
	/// Toggled by SetGeometryBlocks; picks whether meshA or meshB gets the next upload.
	/// </summary>
	private bool drawingInFirst = true;
	private HoleMap map;
	public TextAsset frames;
	private Atlas atlas;
	/// <summary>
	/// Width of the textured border quads beside each visible gap, and the vertical flare used
	/// where visibility changes between rows.
	/// </summary>
	private float extrude = 64;

	/// <summary>
	/// Precomputed atlas frame indices, read in a cycle of 150 by randomIndex whenever a border
	/// quad needs a frame.
	/// </summary>
	private int[] randoms = new int[150];
	private int randomIndex;

	private int frameIndex;
	private Atlas.Frame frame;

	/// <summary>
	/// Block corners pushed outward by CollisionMngr.collisionOffset, used only to derive edge
	/// directions.
	/// </summary>
	private Vector2 fTR = Vector2.zero;
	private Vector2 fTL = Vector2.zero;
	private Vector2 fBR = Vector2.zero;
	private Vector2 fBL = Vector2.zero;

	/// <summary>
	/// Scratch state shared by SetBlocksAtNewLine, SetGeometry and SetFirstBorderCall; each
	/// overwrites what it uses before reading it.
	/// </summary>
	private float yTop;
	private float yBottom;
	private int index;
	private BlockRow tmpBlockRow;
	private Block tmpBlock;
	private Block tmpBlockPrev;
	private Block tmpBlockNext;
	private int minCurr;
	private int maxCurr;
	private int minNext;
	private int maxNext;
	private float middle;
	/// <summary>
	/// Stays false while Actualize primes the rows so onBorder is not raised per line;
	/// SetFirstBorderCall reports those rows in one pass instead.
	/// </summary>
	private bool firstSetBlocksAtNewLine = false;
	private float modifiedTop;
	private float modifiedBottom;
	private bool visibilityPrev;
	private bool visibilityCurr;
	private bool visibilityPost;
	private int place;
	private int place2;

	/// <summary>
	/// Guards the one-time priming in Actualize.
	/// </summary>
	private bool start = false;

	/// <summary>
	/// Registers this instance in GameDependencies and adds the mesh components early; Init adds
	/// them again only if they are missing.
	/// </summary>
	private void Awake(){
		GameDependencies.dynamicMap = this;
		mFilter = gameObject.AddComponent<MeshFilter>();
		mRenderer = gameObject.AddComponent<MeshRenderer>();
	}

	public void Init(){
		Init(material, frames);
	}

	/// <summary>
	/// Missing material or frame data disables the object and returns before any buffer is
	/// allocated, so the other methods would find them null. The map falls back from
	/// GameDependencies to a scene search, and map.points is read right after, so one must be
	/// found.
	/// </summary>
	public void Init(Material mat, TextAsset fr){
		if(mat == null || fr == null){
			gameObject.SetActive(false);
			return;
		}
		if(map == null){
			map = GameDependencies.holeMap;
			if(map == null){
				Debug.LogWarning("HoleMap not set, searching...");
				map = FindObjectOfType(typeof(HoleMap)) as HoleMap;
			}
		}
		material = mat;
		frames = fr;
		// Worked sizes: with maxPaths = 4 and points = 10 there are 5 blocks per row and 9 rows;
		// block 0 and the last block border the outer sides, the rest are the gaps between
		// neighbouring paths.
		count = HoleMap.maxPaths;
		length = map.points;
		blockWidth = (count + 1);
		blockHeight = length - 1;
		blockRows = new BlockRow[blockHeight];
		MathEx.CreateSinCosTable();

		borderExtrude = extrude;

		// Frames are parsed against the material's main texture. Frame 0 is kept for block bodies,
		// so the random table only draws from 1 up to Length - 1, since Random.Range with ints
		// excludes its maximum.
		AtlasParser atlasParser = new AtlasParser(material.mainTexture);
		atlasParser.Start(frames.text);
		atlas = new Atlas();
		atlas.frames = atlasParser.frames.ToArray();
		atlasParser = null;
		for(int i = 0; i < 150; i++){
			randoms[i] = Random.Range(1, atlas.frames.Length);
		}

		for(int i = 0; i < blockHeight; i++){
			blockRows[i] = new BlockRow();
			blockRows[i].blocks = new Block[blockWidth];
			for(int j = 0; j < blockWidth; j++){
				blockRows[i].blocks[j] = new Block();
			}
		}

		if(mRenderer == null){
			mRenderer = gameObject.AddComponent<MeshRenderer>();
		}
		if(mFilter == null){
			mFilter = gameObject.AddComponent<MeshFilter>();
		}

		mRenderer.material = material;

		meshA = new Mesh();
		meshB = new Mesh();

		// Per row, each outer block uses 4 top vertices (body pair plus one border pair) and each
		// inner block 6 (left border, right border, body), so count = 4 gives 3 * 6 + 8 = 26. The
		// top edge fills the first vertexWidth slots of a row and the bottom edge the next
		// vertexWidth, which gives vertexBlockRow.
		vertexWidth = (count - 1) * 6 + 8;
		vertexBlockRow = vertexWidth * 2;
		vertexCount = vertexBlockRow * blockHeight;
		vertices = new Vector3[vertexCount];
		normals = new Vector3[vertexCount];
		uvs = new Vector2[vertexCount];
		// Normals stay (0, 0, 1) for every vertex; only positions and UVs are rewritten later.
		for(int i = 0; i < vertexCount; i++){
			vertices[i] = new Vector3(0, 0, 0);
			normals[i] = new Vector3(0, 0, 1);
			uvs[i] = new Vector2(0, 0);
		}

		// One quad per vertex pair, so 26 / 2 = 13 quads per row for count = 4, each two triangles
		// of three indices.
		int indxWidth = (count - 1) * 3 + 4;
		indexCount = indxWidth * 2 * 3 * blockHeight;
		indices = new int[indexCount];

		// Writes the fixed triangle list and starting UVs. frInd restarts at 1 each row, so quad 0
		// and the last quad (whose index is a multiple of 3) both take frame 0. SetGeometry never
		// writes UVs for those two body quads, so they keep these.
		place = 0;
		int y = 0;
		int frInd = 1;
		for(int i = 0; i < blockHeight; i++){
			frInd = 1;
			for(int j = 0; j < indxWidth; j++){
				
				if(frInd == 0){
					frameIndex = randoms[randomIndex];
					randomIndex++;
					if(randomIndex >= 150){
						randomIndex = 0;
					}
					frame = atlas.frames[frameIndex];

					uvs[i * vertexBlockRow + j*2].x 						= frame.endU;
					uvs[i * vertexBlockRow + j*2].y 						= frame.endV;
					uvs[i * vertexBlockRow + j*2 + 1].x 					= frame.startU;
					uvs[i * vertexBlockRow + j*2 + 1].y 					= frame.endV;
					uvs[i * vertexBlockRow + vertexWidth + j*2].x 			= frame.endU;
					uvs[i * vertexBlockRow + vertexWidth + j*2].y 			= frame.startV;
					uvs[i * vertexBlockRow + vertexWidth + j*2 + 1].x 		= frame.startU;
					uvs[i * vertexBlockRow + vertexWidth + j*2 + 1].y 		= frame.startV;
				}else if(frInd == 1){
					frame = atlas.frames[0];
					uvs[i * vertexBlockRow + j*2].x 						= frame.startU;
					uvs[i * vertexBlockRow + j*2].y 						= frame.startV;
					uvs[i * vertexBlockRow + j*2 + 1].x 					= frame.endU;
					uvs[i * vertexBlockRow + j*2 + 1].y 					= frame.startV;
					uvs[i * vertexBlockRow + vertexWidth + j*2].x 			= frame.startU;
					uvs[i * vertexBlockRow + vertexWidth + j*2].y 			= frame.endV;
					uvs[i * vertexBlockRow + vertexWidth + j*2 + 1].x 		= frame.endU;
					uvs[i * vertexBlockRow + vertexWidth + j*2 + 1].y 		= frame.endV;
				}else if(frInd == 2){
					frameIndex = randoms[randomIndex];
					randomIndex++;
					if(randomIndex >= 150){
						randomIndex = 0;
					}
					frame = atlas.frames[frameIndex];

					uvs[i * vertexBlockRow + j*2].x 						= frame.startU;
					uvs[i * vertexBlockRow + j*2].y 						= frame.endV;
					uvs[i * vertexBlockRow + j*2 + 1].x 					= frame.endU;
					uvs[i * vertexBlockRow + j*2 + 1].y 					= frame.endV;
					uvs[i * vertexBlockRow + vertexWidth + j*2].x 			= frame.startU;
					uvs[i * vertexBlockRow + vertexWidth + j*2].y 			= frame.startV;
					uvs[i * vertexBlockRow + vertexWidth + j*2 + 1].x 		= frame.endU;
					uvs[i * vertexBlockRow + vertexWidth + j*2 + 1].y 		= frame.startV;
				}
				frInd++;
				frInd %= 3;

				//west
				indices[place] = y + j*2;
				indices[place + 1] = y + j*2 + 1;
				indices[place + 2] = y + vertexWidth + j*2 + 1;
				//east
				indices[place + 3] = y + j*2;
				indices[place + 4] = y + vertexWidth + j*2 + 1;
				indices[place + 5] = y + vertexWidth + j*2;

				// Six indices per quad: two triangles sharing the diagonal from top vertex j*2 to
				// bottom vertex j*2+1.
				place += 6;
			}
			y += vertexBlockRow;
		}

	}

	private void Start(){
		Init();
	}

	/// <summary>
	/// Scans columns from c upward at the map's newest sorted line and returns the first whose
	/// second-to-last block is active; if none is, it logs an error and returns null, which the
	/// caller stores as the block's neighbour.
	/// </summary>
	public HoleMapColumn firstActiveRight(int c){
		for(int i = c; i < HoleMap.maxPaths; i++){
			if(map.sortedColumns[length - 2].columns[i].blocks[map.points - 2].active){
				return map.sortedColumns[length - 2].columns[i];
			}
		}
		Debug.LogError("cant find active RIGHT");
		return null;
	}
	/// <summary>
	/// Mirror of firstActiveRight, scanning from c down to 0.
	/// </summary>
	public HoleMapColumn firstActiveLeft(int c){
		for(int i = c; i >= 0; i--){
			if(map.sortedColumns[length - 2].columns[i].blocks[map.points - 2].active){
				return map.sortedColumns[length - 2].columns[i];
			}
		}
		Debug.LogError("cant find active LEFT");
		return null;
	}

	/// <summary>
	/// Needs at least three block rows (points of 4 or more), since it reads the two rows below the
	/// top as well as the map's last two sorted lines.
	/// </summary>
	private void SetBlocksAtNewLine(){

		// Shifts every row down by one: vertex y drops by HoleMap.step, UVs move with it, and row
		// 0's BlockRow object is reused as the new top row so nothing is allocated.
		tmpBlockRow = blockRows[0];
		for(int i = 0; i < blockHeight - 1; i++){
			for(int j = 0; j < vertexBlockRow; j++){
				place = i * vertexBlockRow + j;
				vertices[place].x = vertices[place + vertexBlockRow].x;
				vertices[place].y = vertices[place + vertexBlockRow].y - HoleMap.step;
				uvs[place].x = uvs[place + vertexBlockRow].x;
				uvs[place].y = uvs[place + vertexBlockRow].y;
			}
			blockRows[i] = blockRows[i + 1];
		}
		blockRows[blockHeight - 1] = tmpBlockRow;

		index = blockHeight - 1;
		tmpBlock = blockRows[index].blocks[0];
		// Block 0 runs from far past the left side to the left edge of column 0 at the newest
		// point.
		tmpBlock.topRight.x = map.sortedColumns[length - 2].columns[0].positions[length - 1].x - map.sortedColumns[length-2].columns[0].geoWidthsLeft[length - 1];
		tmpBlock.topRight.y = HoleMap.step;
		tmpBlock.topLeft.x = -(map.holeMapTotalWidth + widthOffset);
		tmpBlock.topLeft.y = HoleMap.step;
		tmpBlock.visibility = true;
		tmpBlock.collideRight = true;
		tmpBlock.collideLeft = false;
		tmpBlock.columnLeft = null;
		tmpBlock.columnRight = firstActiveRight(0);
		// Each inner block i is the gap from column i-1's right edge to column i's left edge,
		// checked at the newest point (rr1, ll1) and the one before (rr2, ll2). It is visible only
		// when open at both, e.g. rr1 = 10, ll1 = 30, rr2 = 12, ll2 = 28. If either pair meets or
		// overlaps, the edges are still stored but the gap is hidden and links to no column.
		for(int i = 1; i < HoleMap.maxPaths; i++){
			float rr1 = map.sortedColumns[length-2].columns[i - 1].positions[length - 1].x + map.sortedColumns[length-2].columns[i - 1].geoWidthsRight[length - 1];
			float ll1 = map.sortedColumns[length-2].columns[i].positions[length - 1].x - map.sortedColumns[length-2].columns[i].geoWidthsLeft[length - 1];
			float rr2 = map.sortedColumns[length-3].columns[i - 1].positions[length - 2].x + map.sortedColumns[length-3].columns[i - 1].geoWidthsRight[length - 2];
			float ll2 = map.sortedColumns[length-3].columns[i].positions[length - 2].x - map.sortedColumns[length-3].columns[i].geoWidthsLeft[length - 2];
		
			tmpBlock = blockRows[index].blocks[i];
			if(rr1 < ll1 && rr2 < ll2){
				tmpBlock.topRight.x = ll1;
				tmpBlock.topRight.y = HoleMap.step;
				tmpBlock.topLeft.x = rr1;
				tmpBlock.topLeft.y = HoleMap.step;
				tmpBlock.visibility = true;
				tmpBlock.collideRight = true;
				tmpBlock.collideLeft = true;
				tmpBlock.columnLeft = firstActiveLeft(i - 1);
				tmpBlock.columnRight = firstActiveRight(i);
			}else if(rr1 >= ll1){
				tmpBlock.topRight.x = ll1;
				tmpBlock.topRight.y = HoleMap.step;
				tmpBlock.topLeft.x = rr1;
				tmpBlock.topLeft.y = HoleMap.step;
				tmpBlock.visibility = false;
				tmpBlock.collideRight = false;
				tmpBlock.collideLeft = false;
				tmpBlock.columnLeft = null;
				tmpBlock.columnRight = null;
			}else if(rr2 >= ll2){
				tmpBlock.topRight.x = ll1;
				tmpBlock.topRight.y = HoleMap.step;
				tmpBlock.topLeft.x = rr1;
				tmpBlock.topLeft.y = HoleMap.step;
				tmpBlock.visibility = false;
				tmpBlock.collideRight = false;
				tmpBlock.collideLeft = false;
				tmpBlock.columnLeft = null;
				tmpBlock.columnRight = null;
			}else{
				tmpBlock.topRight.x = 0;
				tmpBlock.topRight.y = 0;
				tmpBlock.topLeft.x = 0;
				tmpBlock.topLeft.y = 0;
				tmpBlock.visibility = false;
				tmpBlock.collideRight = false;
				tmpBlock.collideLeft = false;
				tmpBlock.columnLeft = null;
				tmpBlock.columnRight = null;
			}
		}
		// The last block runs from column count-1's right edge to far past the right side.
		tmpBlock = blockRows[index].blocks[blockWidth - 1];
		tmpBlock.topRight.x = map.holeMapTotalWidth + widthOffset;
		tmpBlock.topRight.y = HoleMap.step;
		tmpBlock.topLeft.x = map.sortedColumns[length-2].columns[count - 1].positions[length - 1].x + map.sortedColumns[length-2].columns[count - 1].geoWidthsRight[length - 1];
		tmpBlock.topLeft.y = HoleMap.step;
		tmpBlock.visibility = true;
		tmpBlock.collideRight = false;
		tmpBlock.collideLeft = true;
		tmpBlock.columnLeft = firstActiveLeft(count - 1);
		tmpBlock.columnRight = null;

		// Vertical span of the new top row, used only for the onBorder coordinates.
		yTop = (index+1) * HoleMap.step;
		yBottom = (index) * HoleMap.step;

		// The new row's bottom corners are the top corners of the row below, so adjacent rows
		// share edges; corner y stays local to the row, 0 at the bottom.
		for(int i = 0; i < blockWidth; i++){
			tmpBlockPrev = blockRows[index - 1].blocks[i];//front row
			tmpBlock = blockRows[index].blocks[i];
			tmpBlock.bottomRight.x = tmpBlockPrev.topRight.x;
			tmpBlock.bottomRight.y = 0;
			tmpBlock.bottomLeft.x = tmpBlockPrev.topLeft.x;
			tmpBlock.bottomLeft.y = 0;

			// Edges are reported only after priming; block 0's left edge and the last block's
			// right edge are never reported.
			if(tmpBlock.visibility && onBorder != null && firstSetBlocksAtNewLine){
				if(i < blockWidth - 1){
					onBorder(tmpBlock.bottomRight.x, yBottom, tmpBlock.topRight.x, yTop, true);
				}
				if(i > 0){
					onBorder(tmpBlock.bottomLeft.x, yBottom, tmpBlock.topLeft.x, yTop, false);
				}
			}
		}

		// Row index-1 now has both neighbours settled, so its top and bottom flags are decided: a
		// side collides exactly when the neighbour's visibility differs from its own, e.g. a
		// visible gap under a hidden one gets collideTop.
		for(int i = 0; i < blockWidth; i++){
			tmpBlock = blockRows[index - 1].blocks[i];
			visibilityPost = blockRows[index].blocks[i].visibility;
			visibilityCurr = tmpBlock.visibility;
			visibilityPrev = blockRows[index - 2].blocks[i].visibility;
			if(!visibilityCurr){
				if(visibilityPrev){
					tmpBlock.collideBottom = true;
				}else{
					tmpBlock.collideBottom = false;
				}
				if(visibilityPost){
					tmpBlock.collideTop = true;
				}else{
					tmpBlock.collideTop = false;
				}
			}else{
				if(visibilityPrev){
					tmpBlock.collideBottom = false;
				}else{
					tmpBlock.collideBottom = true;
				}
				if(visibilityPost){
					tmpBlock.collideTop = false;
				}else{
					tmpBlock.collideTop = true;
				}
			}

			// Corners are pushed out by CollisionMngr.collisionOffset sideways, and up or down
			// only on colliding sides, before the edge directions are taken.
			fTR.x = tmpBlock.topRight.x + CollisionMngr.collisionOffset;
			if(tmpBlock.collideTop){
				fTR.y = tmpBlock.topRight.y + CollisionMngr.collisionOffset;
			}else{
				fTR.y = tmpBlock.topRight.y;
			}
			fBR.x = tmpBlock.bottomRight.x + CollisionMngr.collisionOffset;
			if(tmpBlock.collideBottom){
				fBR.y = tmpBlock.bottomRight.y - CollisionMngr.collisionOffset;
			}else{
				fBR.y = tmpBlock.bottomRight.y;
			}

			fTL.x = tmpBlock.topLeft.x - CollisionMngr.collisionOffset;
			if(tmpBlock.collideTop){
				fTL.y = tmpBlock.topLeft.y + CollisionMngr.collisionOffset;
			}else{
				fTL.y = tmpBlock.topLeft.y;
			}
			fBL.x = tmpBlock.bottomLeft.x - CollisionMngr.collisionOffset;
			if(tmpBlock.collideBottom){
				fBL.y = tmpBlock.bottomLeft.y - CollisionMngr.collisionOffset;
			}else{
				fBL.y = tmpBlock.bottomLeft.y;
			}

			// tr and tl are unit directions up the right and left edges; nr turns tr clockwise and
			// nl turns tl counter-clockwise, so a straight upward edge gives nr = (1, 0) and nl =
			// (-1, 0). The outer side of block 0 and of the last block is fixed vertical.
			if(i == 0){
				tmpBlock.tr.x = fTR.x - fBR.x;
				tmpBlock.tr.y = fTR.y - fBR.y;
				tmpBlock.tl.x = 0;
				tmpBlock.tl.y = 1;
				tmpBlock.tr.Normalize();
				tmpBlock.nr.x = tmpBlock.tr.y;
				tmpBlock.nr.y = -tmpBlock.tr.x;
				tmpBlock.nl.x = -1;
				tmpBlock.nl.y = 0;

			}else if(i == blockWidth - 1){
				tmpBlock.tr.x = 0;
				tmpBlock.tr.y = 1;
				tmpBlock.tl.x = fTL.x - fBL.x;
				tmpBlock.tl.y = fTL.y - fBL.y;
				tmpBlock.tl.Normalize();
				tmpBlock.nr.x = 1;
				tmpBlock.nr.y = 0;
				tmpBlock.nl.x = -tmpBlock.tl.y;
				tmpBlock.nl.y = tmpBlock.tl.x;
			}else{
				tmpBlock.tr.x = fTR.x - fBR.x;
				tmpBlock.tr.y = fTR.y - fBR.y;
				tmpBlock.tl.x = fTL.x - fBL.x;
				tmpBlock.tl.y = fTL.y - fBL.y;
				tmpBlock.tr.Normalize();
				tmpBlock.tl.Normalize();

				tmpBlock.nr.x = tmpBlock.tr.y;
				tmpBlock.nr.y = -tmpBlock.tr.x;
				tmpBlock.nl.x = -tmpBlock.tl.y;
				tmpBlock.nl.y = tmpBlock.tl.x;
			}
		}

		// The new top row hands its edges to the bordering columns: a block's right edge becomes
		// columnRight's left edge and its left edge becomes columnLeft's right edge.
		for(int i = 0; i < HoleMap.maxPaths + 1; i++){
			if(blockRows[index].blocks[i].columnRight != null){
				blockRows[index].blocks[i].columnRight.SetLeft(blockRows[index].blocks[i].topRight.x, blockRows[index].blocks[i].bottomRight.x);
			}
			if(blockRows[index].blocks[i].columnLeft != null){
				blockRows[index].blocks[i].columnLeft.SetRight(blockRows[index].blocks[i].topLeft.x, blockRows[index].blocks[i].bottomLeft.x);
			}
		}
	}

	/// <summary>
	/// Writes the quads of row blockHeight-2, whose collision flags SetBlocksAtNewLine just
	/// settled. place walks the top edge and place2 the bottom edge in step; each block must write
	/// exactly its vertex count (4 for outer blocks, 6 for inner ones) or later quads fall out of
	/// line with the fixed index buffer.
	/// </summary>
	private void SetGeometry(){
		index = blockHeight - 2;
		yTop = (index+1) * HoleMap.step;
		yBottom = (index) * HoleMap.step;

		place = index * vertexBlockRow;
		place2 = index * vertexBlockRow + vertexWidth;

		// Block 0: body pair, whose UVs stay from Init, then a border quad reaching extrude to the
		// right of its right edge.
		tmpBlock = blockRows[index].blocks[0];
		vertices[place].x = tmpBlock.topLeft.x;
		vertices[place].y = yTop;
		place++;
		vertices[place].x = tmpBlock.topRight.x;
		vertices[place].y = yTop;
		place++;

		vertices[place2].x = tmpBlock.bottomLeft.x;
		vertices[place2].y = yBottom;
		place2++;
		vertices[place2].x = tmpBlock.bottomRight.x;
		vertices[place2].y = yBottom;
		place2++;


		frameIndex = randoms[randomIndex];
		randomIndex++;
		if(randomIndex >= 150){
			randomIndex = 0;
		}
		frame = atlas.frames[frameIndex];

		vertices[place].x = tmpBlock.topRight.x;
		vertices[place].y = yTop;
		uvs[place].x = frame.startU;
		uvs[place].y = frame.endV;
		place++;
		vertices[place].x = tmpBlock.topRight.x + extrude;
		vertices[place].y = yTop;
		uvs[place].x = frame.endU;
		uvs[place].y = frame.endV;
		place++;

		vertices[place2].x = tmpBlock.bottomRight.x;
		vertices[place2].y = yBottom;
		uvs[place2].x = frame.startU;
		uvs[place2].y = frame.startV;
		place2++;
		vertices[place2].x = tmpBlock.bottomRight.x + extrude;
		vertices[place2].y = yBottom;
		uvs[place2].x = frame.endU;
		uvs[place2].y = frame.startV;
		place2++;

		tmpBlockPrev = null;
		for(int i = 1; i < blockWidth - 1; i++){
			tmpBlock = blockRows[index].blocks[i];
			// A visible gap gets a border quad on each side and a body quad with frame 0. Border
			// outer corners rise by extrude at a colliding top and drop by extrude at a colliding
			// bottom, flaring into the hidden neighbouring row.
			if(tmpBlock.visibility){
				if(tmpBlock.collideTop){
					modifiedTop = extrude;
				}else{
					modifiedTop = 0;
				};
				if(tmpBlock.collideBottom){
					modifiedBottom = -extrude;
				}else{
					modifiedBottom = 0;
				};

				frameIndex = randoms[randomIndex];
				randomIndex++;
				if(randomIndex >= 150){
					randomIndex = 0;
				}
				frame = atlas.frames[frameIndex];

				vertices[place].x = tmpBlock.topLeft.x - extrude;
				vertices[place].y = yTop + modifiedTop;
				// U runs from startU at the gap edge to endU at the outer corner on both sides, so
				// the left border shows its frame mirrored.
				uvs[place].x = frame.endU;
				uvs[place].y = frame.endV;
				place++;
				vertices[place].x = tmpBlock.topLeft.x;
				vertices[place].y = yTop;
				uvs[place].x = frame.startU;
				uvs[place].y = frame.endV;
				place++;


				vertices[place2].x = tmpBlock.bottomLeft.x - extrude;
				vertices[place2].y = yBottom + modifiedBottom;
				uvs[place2].x = frame.endU;
				uvs[place2].y = frame.startV;
				place2++;
				vertices[place2].x = tmpBlock.bottomLeft.x;
				vertices[place2].y = yBottom;
				uvs[place2].x = frame.startU;
				uvs[place2].y = frame.startV;
				place2++;

				frameIndex = randoms[randomIndex];
				randomIndex++;
				if(randomIndex >= 150){
					randomIndex = 0;
				}
				frame = atlas.frames[frameIndex];

				vertices[place].x = tmpBlock.topRight.x;
				vertices[place].y = yTop;
				uvs[place].x = frame.startU;
				uvs[place].y = frame.endV;
				place++;
				vertices[place].x = tmpBlock.topRight.x + extrude;
				vertices[place].y = yTop + modifiedTop;
				uvs[place].x = frame.endU;
				uvs[place].y = frame.endV;
				place++;
				
				vertices[place2].x = tmpBlock.bottomRight.x;
				vertices[place2].y = yBottom;
				uvs[place2].x = frame.startU;
				uvs[place2].y = frame.startV;
				place2++;
				vertices[place2].x = tmpBlock.bottomRight.x + extrude;
				vertices[place2].y = yBottom + modifiedBottom;
				uvs[place2].x = frame.endU;
				uvs[place2].y = frame.startV;
				place2++;

				frame = atlas.frames[0];
				vertices[place].x = tmpBlock.topLeft.x;
				vertices[place].y = yTop;
				uvs[place].x = frame.startU;
				uvs[place].y = frame.endV;
				place++;
				vertices[place].x = tmpBlock.topRight.x;
				vertices[place].y = yTop;
				uvs[place].x = frame.endU;
				uvs[place].y = frame.endV;
				place++;

				vertices[place2].x = tmpBlock.bottomLeft.x;
				vertices[place2].y = yBottom;
				uvs[place2].x = frame.startU;
				uvs[place2].y = frame.startV;
				place2++;
				vertices[place2].x = tmpBlock.bottomRight.x;
				vertices[place2].y = yBottom;
				uvs[place2].x = frame.endU;
				uvs[place2].y = frame.startV;
				place2++;
			}else{
				// Visible above: the cap is a trapezoid along the top edge, reaching extrude down
				// and flaring extrude past each side. Its four corners are split across the top
				// and bottom edge slots so the fixed triangle order still closes the shape.
				if(tmpBlock.collideTop){
					modifiedBottom = -extrude;

					frameIndex = randoms[randomIndex];
					randomIndex++;
					if(randomIndex >= 150){
						randomIndex = 0;
					}
					frame = atlas.frames[frameIndex];

					vertices[place].x = tmpBlock.topLeft.x - extrude;
					vertices[place].y = yTop + modifiedBottom;
					uvs[place].x = frame.endU;
					uvs[place].y = frame.endV;
					place++;
					vertices[place].x = tmpBlock.topLeft.x;
					vertices[place].y = yTop;
					uvs[place].x = frame.startU;
					uvs[place].y = frame.endV;
					place++;

					vertices[place2].x = tmpBlock.topRight.x + extrude;
					vertices[place2].y = yTop + modifiedBottom;
					uvs[place2].x = frame.endU;
					uvs[place2].y = frame.startV;
					place2++;
					vertices[place2].x = tmpBlock.topRight.x;
					vertices[place2].y = yTop;
					uvs[place2].x = frame.startU;
					uvs[place2].y = frame.startV;
					place2++;
				}else if(tmpBlock.collideBottom){
					modifiedTop = extrude;

					frameIndex = randoms[randomIndex];
					randomIndex++;
					if(randomIndex >= 150){
						randomIndex = 0;
					}
					frame = atlas.frames[frameIndex];

					vertices[place].x = tmpBlock.bottomRight.x + extrude;
					vertices[place].y = yBottom + modifiedTop;
					uvs[place].x = frame.endU;
					uvs[place].y = frame.endV;
					place++;
					vertices[place].x = tmpBlock.bottomRight.x;
					vertices[place].y = yBottom;
					uvs[place].x = frame.startU;
					uvs[place].y = frame.endV;
					place++;

					vertices[place2].x = tmpBlock.bottomLeft.x - extrude;
					vertices[place2].y = yBottom + modifiedTop;
					uvs[place2].x = frame.endU;
					uvs[place2].y = frame.startV;
					place2++;
					vertices[place2].x = tmpBlock.bottomLeft.x;
					vertices[place2].y = yBottom;
					uvs[place2].x = frame.startU;
					uvs[place2].y = frame.startV;
					place2++;
				}else{
					vertices[place].x = 0;
					vertices[place].y = 0;
					place++;
					vertices[place].x = 0;
					vertices[place].y = 0;
					place++;

					vertices[place2].x = 0;
					vertices[place2].y = 0;
					place2++;
					vertices[place2].x = 0;
					vertices[place2].y = 0;
					place2++;
				}

				// The remaining two quads are collapsed to the origin; a triangle with all corners
				// at one point has no area and shows nothing.
				vertices[place].x = 0;
				vertices[place].y = 0;
				place++;
				vertices[place].x = 0;
				vertices[place].y = 0;
				place++;

				vertices[place2].x = 0;
				vertices[place2].y = 0;
				place2++;
				vertices[place2].x = 0;
				vertices[place2].y = 0;
				place2++;

				vertices[place].x = 0;
				vertices[place].y = 0;
				place++;
				vertices[place].x = 0;
				vertices[place].y = 0;
				place++;

				vertices[place2].x = 0;
				vertices[place2].y = 0;
				place2++;
				vertices[place2].x = 0;
				vertices[place2].y = 0;
				place2++;
			}
		}

		// Last block: a border quad reaching extrude to the left of its left edge, then the body
		// pair with UVs kept from Init.
		tmpBlock = blockRows[index].blocks[blockWidth - 1];

		frameIndex = randoms[randomIndex];
		randomIndex++;
		if(randomIndex >= 150){
			randomIndex = 0;
		}
		frame = atlas.frames[frameIndex];

		vertices[place].x = tmpBlock.topLeft.x - extrude;
		vertices[place].y = yTop;
		uvs[place].x = frame.endU;
		uvs[place].y = frame.endV;
		place++;
		vertices[place].x = tmpBlock.topLeft.x;
		vertices[place].y = yTop;
		uvs[place].x = frame.startU;
		uvs[place].y = frame.endV;
		place++;

		vertices[place2].x = tmpBlock.bottomLeft.x - extrude;
		vertices[place2].y = yBottom;
		uvs[place2].x = frame.endU;
		uvs[place2].y = frame.startV;
		place2++;
		vertices[place2].x = tmpBlock.bottomLeft.x;
		vertices[place2].y = yBottom;
		uvs[place2].x = frame.startU;
		uvs[place2].y = frame.startV;
		place2++;

		vertices[place].x = tmpBlock.topLeft.x;
		vertices[place].y = yTop;
		place++;
		vertices[place].x = tmpBlock.topRight.x;
		vertices[place].y = yTop;
		place++;
		
		vertices[place2].x = tmpBlock.bottomLeft.x;
		vertices[place2].y = yBottom;
		place2++;
		vertices[place2].x = tmpBlock.bottomRight.x;
		vertices[place2].y = yBottom;
		place2++;
	}

	/// <summary>
	/// Generates the next top row from the map; Actualize runs it before SetGeometry for each line
	/// while priming.
	/// </summary>
	public void GenGeometryBlocks(){//top line
		SetBlocksAtNewLine();
	}
	
	/// <summary>
	/// Builds the row's geometry, uploads positions and UVs to the mesh not shown last, and makes
	/// it the displayed mesh. Triangles and normals were given to both meshes only in Actualize's
	/// priming, so that must have run first.
	/// </summary>
	public void SetGeometryBlocks(){//bottom line

		SetGeometry();

		drawingInFirst = !drawingInFirst;
		if(drawingInFirst){
			meshA.MarkDynamic();
			meshA.vertices = vertices;
			meshA.uv = uvs;
			mFilter.sharedMesh = meshA;
		}else{
			meshB.MarkDynamic();
			meshB.vertices = vertices;
			meshB.uv = uvs;
			mFilter.sharedMesh = meshB;
		}


		if(MapUpdated != null){
			MapUpdated();
		}
	}

	/// <summary>
	/// Reports every visible block edge in all rows once, skipping the same outer edges as per-line
	/// reporting, because per-line calls are held back during priming.
	/// </summary>
	private void SetFirstBorderCall(){
		for(int i = 0; i < blockHeight; i++){
			index = i;
			yTop = (index+1) * HoleMap.step;
			yBottom = (index) * HoleMap.step;

			for(int j = 0; j < blockWidth; j++){
				tmpBlock = blockRows[index].blocks[j];//front row
				if(tmpBlock.visibility && onBorder != null){
					if(j < blockWidth - 1){
						onBorder(tmpBlock.bottomRight.x, yBottom, tmpBlock.topRight.x, yTop, true);
					}
					if(j > 0){
						onBorder(tmpBlock.bottomLeft.x, yBottom, tmpBlock.topLeft.x, yTop, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// The first call runs one shift-and-build cycle per row so every row holds generated geometry,
	/// reports all borders, enables per-line reporting, and gives both meshes full vertex, normal,
	/// UV and triangle data plus bounds. It relies on Init having allocated the meshes; every call
	/// then moves the object to the map's current y.
	/// </summary>
	public void Actualize(){
		if(!start){
			start = true;
			for(int i = 0; i < blockHeight; i++){
				SetBlocksAtNewLine();
				SetGeometry();
			}
			SetFirstBorderCall();
			firstSetBlocksAtNewLine = true;
			meshA.vertices = vertices;
			meshA.normals = normals;
			meshA.uv = uvs;
			meshA.triangles = indices;
			meshA.RecalculateBounds();
			mFilter.mesh = meshA;
			meshB.vertices = vertices;
			meshB.normals = normals;
			meshB.uv = uvs;
			meshB.triangles = indices;
			meshB.RecalculateBounds();
		}
		position.y = map.pos;
		
		transform.position = position;
	}




	/// <summary>
	/// One cell between two paths, or between a path and an outer side. Corner y is local to its
	/// row: 0 at the bottom, HoleMap.step at the top.
	/// </summary>
	public class Block{
		public bool visibility;
		public bool collideLeft;
		public bool collideRight;
		public bool collideTop;
		public bool collideBottom;
		public Vector2 topLeft;
		public Vector2 topRight;
		public Vector2 bottomLeft;
		public Vector2 bottomRight;
		/// <summary>
		/// Outward unit normals of the right and left edges and unit directions up those edges,
		/// taken from the corners widened by CollisionMngr.collisionOffset.
		/// </summary>
		public Vector2 nr;
		public Vector2 nl;
		public Vector2 tr;
		public Vector2 tl;
		/// <summary>
		/// Nearest active columns on each side; null for outer sides and hidden gaps.
		/// </summary>
		public HoleMapColumn columnRight;
		public HoleMapColumn columnLeft;
	}

	/// <summary>
	/// One horizontal row of blockWidth blocks; rows are rotated between slots, not reallocated.
	/// </summary>
	public class BlockRow{
		public Block[] blocks;
	}
}
