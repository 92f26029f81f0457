/*
 * Plays a multi-part animated sprite from a SpriteTemplate by writing its quads into a
 * MeshContainer that other users share. Start sizes the per-part cache from the template and sets
 * the loop to all frames; Begin and Release add and remove the MeshElement from the container. The
 * loop and animation setters move the playback window, and Update advances time, wraps or clamps
 * it, picks the frame and raises the loop or once callbacks. When the frame changes, Update
 * rebuilds the cached part transforms and clears unused quads. On every call it then writes
 * vertices, UVs and colors from the sprite's position, rotation and color.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sprite : IGenericIndexedPoolItem
{
	/// <summary>
	/// Cached per-part data for the current frame: translation already scaled, rotation as a table
	/// index in tenths of a degree, and part scale.
	/// </summary>
	private class TElement
	{
		public float sx;
		public float sy;
		public float tx;
		public float ty;
		public int r;
	}

	public Color color = Color.white;
	public Vector3 position = Vector3.zero;
	public Vector2 offset = Vector2.zero;
	public Vector3 scale = Vector3.one;
	
	private float frameRate = 24;
	private int framePrev = -1;
	private int frame = -1;
	
	
	public enum WrapMode
	{
		Loop,
		Once
	}
	public WrapMode wrapMode = WrapMode.Loop;
	
	
	/// <summary>
	/// Its offset chooses which quads of the container this sprite writes. Its amount is the most
	/// parts any template frame uses.
	/// </summary>
	public MeshElement meshElement;
	
	public float rotation = 0f;
	
	private SpriteTemplate template;
	private MeshContainer container;
	
	
	
	public bool timeScaled = false;
	private float time = 0;
	private float timeEnd;
	private float timeLoop;
	private float timeTotal;
	
	private int frameStart = 0;
	private int frameEnd;
	private int frameLength;
	
	
	Color finalColor;
	
	/// <summary>
	/// Must run before Begin and Update. It allocates one cached element per possible part and
	/// resets the loop to frames 0..frameCount-1.
	/// </summary>
	public void Start(SpriteTemplate template, MeshContainer container)
	{
		this.template = template;
		
		
		meshElement = new MeshElement();
		meshElement.amount = template.maxDefinitionsOnFrame;
		
		this.container = container;
		
		
		
		
		elements = new TElement[meshElement.amount];
		for(int i = 0; i < meshElement.amount; i++)
		{
			elements[i] = new TElement();
		}
		
		
		frameStart = 0;
		
		frameEnd = template.frameCount - 1;
		frameLength = template.frameCount;
		
		
		
		
		SetFrameRate(frameRate);
		
		
		
		
		
	}
	
	public void Begin()
	{
		// Registers the quads with the container. Update writes at meshElement.offset, so it
		// should only run while the element is added.
		container.Add(meshElement);
	}
	
	public void Release()
	{
		container.Remove(meshElement);
	}
	
	
	
	
	int frameTmp;
	/// <summary>
	/// Wraps an out-of-range frame into frameStart..frameEnd by whole loop lengths; time is set to
	/// the wrapped frame only when the requested frame is not above frameEnd.
	/// </summary>
	public void SetFrame(int frame)
	{
		this.frame = frame;
		
		if(frame < frameStart)
		{
			while(this.frame < frameStart)
			{
				
				this.frame += frameLength;
			}
		}
		
		if(frame > frameEnd)
		{
			while(this.frame > frameEnd)
			{
				
				this.frame -= frameLength;
			}
		}
		else
		{
			time = this.frame / frameRate;
			
		}
	}
	
	
	public void SetFrameRate(float frameRate)
	{
		this.frameRate = frameRate;
		timeLoop = frameLength / frameRate;
		timeEnd = frameEnd / frameRate;
		time = frameStart / frameRate;
	}
	
	public void SetLoop(int frameStart, int frameEnd)
	{
		// Reversed bounds are swapped, so SetLoop(8, 3) plays frames 3..8 with a length of 6.
		if(frameStart > frameEnd)
		{
			frameTmp = frameStart;
			frameStart = frameEnd;
			frameEnd = frameTmp;
		}
		
		this.frameStart = frameStart;
		this.frameEnd = frameEnd;
		// As in Start, the length is a frame count: start and end are both played.
		frameLength = this.frameEnd - this.frameStart + 1;
		
		
		timeLoop = frameLength / frameRate;
		timeEnd = this.frameEnd / frameRate;
		
		time = this.frameStart / frameRate;
		
		// Cleared here and set again by SetAnimation after this call, so callbacks receive null
		// only for loops set directly through SetLoop.
		currentAnim = null;
	}
	
	AnimationRange currentAnim;
	public void SetAnimation(AnimationRange animRange, WrapMode mode = WrapMode.Loop)
	{
		wrapMode = mode;
		SetLoop(animRange.start, animRange.end);
		currentAnim = animRange;
	}
	
	AnimationRange aRange;
	public void SetAnimation(string id, WrapMode mode = WrapMode.Loop)
	{
		// If the label is unknown, the error is logged and the current loop, mode and callbacks
		// target are left as they were.
		aRange = template.GetAnimationRangeFromLabel(id);
		if(aRange == null)
		{
			Debug.Log("ERROR:No animation range found with id " + id);
			return;
		}
		wrapMode = mode;
		SetLoop(aRange.start, aRange.end);
		currentAnim = aRange;
	}
	
	
	public AnimationOnceDelegate OnAnimationOnce;
	public AnimationLoopDelegate OnAnimationLoop;
	public void SetOnceCallback(AnimationOnceDelegate OnAnimationOnce)
	{
		this.OnAnimationOnce = OnAnimationOnce;
	}
	
	/// <summary>
	/// Despite the name, this overload sets the loop callback.
	/// </summary>
	public void SetOnceCallback(AnimationLoopDelegate OnAnimationLoop)
	{
		this.OnAnimationLoop = OnAnimationLoop;
	}
	
	
	SpriteTemplate.Frame frameCurrent;
	
	
	int rotationInt;
	int vertexIndex;
	float anglesin;
	float anglecos;
	float anglesinGlobal;
	float anglecosGlobal;
	public void Update(bool test = false)
	{
		if(timeScaled)
		{
			time += Time.deltaTime * TimeScale.scale;
		}
		else
		{
			
			time += Time.deltaTime;
		}
		
		
		
		if(wrapMode == WrapMode.Loop)
		{
			// A zero-length loop pins time at 0.
			if(timeLoop == 0)
			{
				time = 0;
			}
			
			// timeEnd is an absolute time, not one relative to frameStart. For loop 10..19 at 24
			// fps, time runs from 10/24 and wraps at 20/24, back by 10/24.
			if(time >= timeEnd + 1 / frameRate && OnAnimationLoop != null)
			{
				
				OnAnimationLoop(currentAnim);
			}
			
			
			// The loop callback fires at most once per Update even if several loops were skipped.
			// The loop wraps once the last frame has had its time.
			while(time >= timeEnd + 1 / frameRate)
			{
				
				time -= timeLoop;
			}
		}
		else if(wrapMode == WrapMode.Once)
		{
			// Time is held at the last frame. Since it is clamped every Update, the once callback
			// runs again on each later Update while the mode stays Once.
			if(time >= timeEnd)
			{
				time = timeEnd;
				if(OnAnimationOnce != null)
				{
					OnAnimationOnce(currentAnim);
				}
			}
			
		}
		
		// An absolute index into template.frames, not an index counted from frameStart.
		frame = (int)(time * frameRate);
		
		// Rotation is cut to whole degrees, then turned into 90 minus that angle in tenths. For
		// example, rotation 30 gives 600. Because of the 90-degree shift, the cos entry of this
		// index equals the sine of the rotation, which is why the two tables are read swapped
		// below.
		rotationInt = -((int)(rotation ) - 90) * 10;
		while(rotationInt >= 360 * 10)
		{
			rotationInt -= 360 * 10;
		}
		while(rotationInt < 0)
		{
			rotationInt += 360 * 10;
		}
		
		
		anglesinGlobal = MathEx.cos[rotationInt];
		anglecosGlobal = MathEx.sin[rotationInt];
		
		// Part translations and rotations are cached only when the frame changes. Changes to
		// offset or scale therefore show up only at the next frame change, although scale is also
		// applied per vertex below.
		if(frame != framePrev)
		{
			
			
			frameCurrent = template.frames[frame];
			framesCount = frameCurrent.transformCount;
			
			for(int i = 0; i < framesCount; i++)
			{
				
				element = elements[i];
				
				transform = frameCurrent.transforms[i];
				definition = template.definitions[transform.index];
				element.tx = (transform.tx + definition.ox + offset.x) * scale.x;
				// The template's y is flipped, so a positive ty moves the part down.
				element.ty = (-transform.ty  - definition.oy - offset.y) * scale.y;
				
				// Brought into 0..3599. For example, a rotation of -15.5 gives -155, which becomes
				// 3445.
				element.r = (int)(transform.rot * 10);
				while(element.r >= 360 * 10)
				{
					element.r -= 360 * 10;
				}
				while(element.r < 0)
				{
					element.r += 360 * 10;
				}
				
				element.sx = transform.sx;
				element.sy = transform.sy;
				
			}
			
			// Quads past this frame's part count are zeroed. Otherwise a frame with fewer parts
			// would leave the extra quads of an earlier frame on screen.
			vertexIndex = (meshElement.offset + framesCount) * 4;
			for(int i = framesCount; i < meshElement.amount; i++)
			{
				container.vertices[vertexIndex].x = 0;
				container.vertices[vertexIndex].y = 0;
				container.uvs[vertexIndex].x = 0;
				container.uvs[vertexIndex].y = 0;
				vertexIndex++;
				
				container.vertices[vertexIndex].x = 0;
				container.vertices[vertexIndex].y = 0;
				container.uvs[vertexIndex].x = 0;
				container.uvs[vertexIndex].y = 0;
				vertexIndex++;
				
				container.vertices[vertexIndex].x = 0;
				container.vertices[vertexIndex].y = 0;
				container.uvs[vertexIndex].x = 0;
				container.uvs[vertexIndex].y = 0;
				vertexIndex++;
				
				container.vertices[vertexIndex].x = 0;
				container.vertices[vertexIndex].y = 0;
				container.uvs[vertexIndex].x = 0;
				container.uvs[vertexIndex].y = 0;
				vertexIndex++;
				
				
			}
			
		}
		
		
			
		

		finalColor = color;
		
		vertexIndex = meshElement.offset * 4;
		
		// If the container is too small for this sprite, nothing is written and framePrev is not
		// updated, so the next Update rebuilds again.
		if(vertexIndex + framesCount * 4 > container.verticesCount)
		{
			return;
		}
		
		for(int i = 0; i < framesCount; i++)
		{ 
			element = elements[i];
		
			transform = template.frames[frame].transforms[i];
			definition = template.definitions[transform.index];
			
			// Only alpha is combined per part. RGB comes straight from color.
			finalColor.a = color.a * transform.alpha;
			
			
			
			
			
			anglecos = MathEx.cos[element.r];
			anglesin = MathEx.sin[element.r];
			
			
			// Corner 0 is the part's origin: the cached translation turned by the sprite's
			// rotation and then moved by position. The UVs take startU and endV, and the other
			// corners follow the same path with their own offsets.
			tpos.x = element.tx;
			tpos.y = element.ty;
			
			tpos2.x = tpos.x * anglecosGlobal - tpos.y * anglesinGlobal;
			tpos2.y = tpos.x * anglesinGlobal + tpos.y * anglecosGlobal;
			
			
			
			
			container.vertices[vertexIndex].x = tpos2.x + position.x;
			container.vertices[vertexIndex].y = tpos2.y + position.y;
			
			
			container.uvs[vertexIndex].x = definition.startU;
			container.uvs[vertexIndex].y = definition.endV;
			
			container.colors[vertexIndex].a = finalColor.a;
			container.colors[vertexIndex].r = finalColor.r;
			container.colors[vertexIndex].g = finalColor.g;
			container.colors[vertexIndex].b = finalColor.b;
			
			
			
			
			vertexIndex++;
			
			
			
			
			// Corner 1 lies along the part's rotated width. The width is scaled by the part's sx
			// and by the sprite's scale.
			pos.x = definition.w * element.sx;
			
			tpos.x = pos.x * anglecos * scale.x + element.tx;
			tpos.y = pos.x * anglesin * scale.y + element.ty;
			
			tpos2.x = tpos.x * anglecosGlobal - tpos.y * anglesinGlobal;
			tpos2.y = tpos.x * anglesinGlobal + tpos.y * anglecosGlobal;
			
			
			container.vertices[vertexIndex].x = tpos2.x + position.x;
			container.vertices[vertexIndex].y = tpos2.y + position.y;
			
			container.uvs[vertexIndex].x = definition.endU;
			container.uvs[vertexIndex].y = definition.endV;
			
			container.colors[vertexIndex].a = finalColor.a;
			container.colors[vertexIndex].r = finalColor.r;
			container.colors[vertexIndex].g = finalColor.g;
			container.colors[vertexIndex].b = finalColor.b;
			
			
			vertexIndex++;
			
			
			
			
			// Corner 2 lies along the rotated height, which points down because h is negated.
			pos.y = -definition.h * element.sy;
			
			
			tpos.x = -pos.y * anglesin * scale.x + element.tx;
			tpos.y = pos.y * anglecos * scale.y + element.ty;
			
			
			tpos2.x = tpos.x * anglecosGlobal - tpos.y * anglesinGlobal;
			tpos2.y = tpos.x * anglesinGlobal + tpos.y * anglecosGlobal;
			
			container.vertices[vertexIndex].x = tpos2.x + position.x;
			container.vertices[vertexIndex].y = tpos2.y + position.y;
			
			container.uvs[vertexIndex].x = definition.startU;
			container.uvs[vertexIndex].y = definition.startV;
			
			container.colors[vertexIndex].a = finalColor.a;
			container.colors[vertexIndex].r = finalColor.r;
			container.colors[vertexIndex].g = finalColor.g;
			container.colors[vertexIndex].b = finalColor.b;
			
			vertexIndex++;
			
			
			
			
			// Corner 3 is the full width and height offset rotated by the part angle, that is, the
			// far corner of the part's rectangle.
			pos.x = definition.w * element.sx;
			pos.y = -definition.h * element.sy;
			tpos.x = (pos.x * anglecos - pos.y * anglesin) * scale.x + element.tx;
			tpos.y = (pos.x * anglesin + pos.y * anglecos) * scale.y + element.ty;
			
			tpos2.x = tpos.x * anglecosGlobal - tpos.y * anglesinGlobal;
			tpos2.y = tpos.x * anglesinGlobal + tpos.y * anglecosGlobal;
			
			
			container.vertices[vertexIndex].x = tpos2.x + position.x;
			container.vertices[vertexIndex].y = tpos2.y + position.y;
			
			container.uvs[vertexIndex].x = definition.endU;
			container.uvs[vertexIndex].y = definition.startV;
			
			container.colors[vertexIndex].a = finalColor.a;
			container.colors[vertexIndex].r = finalColor.r;
			container.colors[vertexIndex].g = finalColor.g;
			container.colors[vertexIndex].b = finalColor.b;
			
			vertexIndex++;
			
			
		}
		framePrev = frame;
		
	}
	
	
	
	private int _poolId;
	/// <summary>
	/// Identity fields for the indexed pool interface. They are stored here and not read by this
	/// class.
	/// </summary>
	public int poolId
	{
		get
		{
			return _poolId;
		}
		set
		{
			_poolId = value;
		}
	}
	
	
	private int _index;
	public int index
	{
		get
		{
			return _index;
		}
		set
		{
			_index = value;
		}
	}
	
	private TElement[] elements;
	private TElement element;
	
	int framesCount;
	SpriteTemplate.Transform transform;
	SpriteTemplate.Definition definition;
	int i;
	
	private Vector3 pos = Vector3.zero;
	private Vector3 tpos = Vector3.zero;
	private Vector3 tpos2 = Vector3.zero;
	
	
}
