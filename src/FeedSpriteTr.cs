/*
 * Shows a one-shot pooled sprite that follows a scene object found by name, at a fixed offset.
 * SBegin finds and caches that object's transform, caches the template and animation, takes a
 * sprite from the pool and places it. Update re-places the sprite from the object's current
 * position every tick. When the animation ends, or at once when there is none, the sprite returns
 * to the pool, onComplete fires once and the feed is released.
 */
using UnityEngine;
using AW.Graphics;

public class FeedSpriteTr : Feed {

	public string spriteTemplateId;
	public string animationId;
	public string poolId;
	public float zPos;
	SpriteTemplate template;
	Sprite sprite;
	AnimationRange animRange;
	bool finished;
	int frameCount;
	
	Transform mCamTr;
	public OnComplete onComplete;
	
	bool noAnim;
	
	Transform tr;
	public string GOName;
	public Vector2 offset;
	Vector3 tPos;
	float xPos;
	float yPos;
	
	// Use this for initialization
	void Awake () {
		begin = SBegin;
		reset = SReset;
		end = SEnd;
	}
	
	void Start () {
		
	}
	
	void SBegin()
	{	
		// Looked up once by GOName and kept for later begins. GameObject.Find returns null when no
		// active object has that name, and reading .transform then throws.
		if(tr==null) {
			tr = GameObject.Find(GOName).transform;
		}
		
		if(template==null) {
			template=SpriteManager.instance.GetTemplate(spriteTemplateId);
			if(template==null) {
				Debug.Log(spriteTemplateId + " not found");
				return;
			}		
			animRange = template.GetAnimationRangeFromLabel(animationId);
			if(animRange==null) {
				Debug.Log(spriteTemplateId+ ": no anim set");
				// Without an animation there is nothing to play: the feed ends on its next Update.
				noAnim = true;
			}	
		}
		
		sprite = SpritePoolGame.instance.pools.Get(poolId);
		if(sprite==null) {
			
			Debug.Log("cant get sprite");
			// Nothing to show: the feed ends on its next Update.
			finished = true;
			return;
		}
		finished = noAnim;
		frameCount=0;
		sprite.Begin();
		sprite.OnAnimationOnce = OnAnimationOnce;
		if(!noAnim) {
			sprite.SetAnimation(animRange, Sprite.WrapMode.Once);
		}
		
		// World position: the object at (2, 5) with offset (1, -1) puts the sprite at (3, 4), with
		// z fixed at zPos.
		tPos.z = zPos;
		tPos.x = tr.position.x + offset.x;
		tPos.y = tr.position.y + offset.y;
		
		sprite.position = tPos;
	}
	
	void OnAnimationOnce(AnimationRange animRange) {
		finished = true;
		sprite.OnAnimationOnce = null;
	}
	
	void SReset()
	{
	}
	
	void SEnd()
	{
	}
	
	// Update is called once per frame
	void Update () {
		if(sprite!=null) {
			tPos.z = zPos;
			tPos.x = tr.position.x + offset.x;
			tPos.y = tr.position.y + offset.y;
			
			sprite.position = tPos;
		}
		
		// Released on the first finished tick, after the sprite has followed its target for the
		// last time.
		if(finished) {
			frameCount++;
			if(frameCount>=1) {
				if(sprite!=null) {
					SpritePoolGame.instance.pools.Release(sprite);
				}
				if(onComplete!=null) {
					onComplete.Invoke();
					onComplete = null;
				}
				Feedback.instance.Release(this);
			}
		}
	}
}
