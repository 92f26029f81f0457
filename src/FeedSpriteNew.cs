/*
 * Plays a one-shot animation on a sprite borrowed from a pool. SBegin looks up the template and
 * animation range once and caches them, takes a sprite from the pool, and hooks OnAnimationOnce to
 * mark the end. On the next Update the sprite goes back to the pool and the feed is released.
 * While followWorld is set, Actualize moves the sprite down with the world until the animation
 * ends.
 */
using UnityEngine;
using AW.Graphics;

public class FeedSpriteNew : Feed {

	public string spriteTemplateId;
	public string animationId;
	public string poolId;
	SpriteTemplate template;
	Sprite sprite;
	AnimationRange animRange;
	bool finished;
	int frameCount;
	public bool followWorld=true;
	Vector3 tPos;
	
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
		// Lookup runs only on the first begin; later begins reuse the cached template and range.
		if(template==null) {
			template=SpriteManager.instance.GetTemplate(spriteTemplateId);
			if(template==null) {
				Debug.LogError(spriteTemplateId + " not found");
				return;
			}		
			animRange = template.GetAnimationRangeFromLabel(animationId);
			if(animRange==null) {
				Debug.LogError(animationId + " not found");
				return;
			}	
		}
		
		sprite = SpritePoolGame.instance.pools.Get(poolId);
		if(sprite==null) {
			
			Debug.LogError("cant get sprite "+poolId);
			// Nothing to show: the feed ends on its next Update.
			finished = true;
			return;
		}
		finished = false;
		frameCount=0;
		sprite.Begin();
		sprite.OnAnimationOnce = OnAnimationOnce;
		sprite.SetAnimation(animRange, Sprite.WrapMode.Once);	
		sprite.position = transform.position;
		sprite.position.z = transform.position.z;
		
		if(followWorld) {
			GameDependencies.addsManager.OnActualize+=Actualize;		
		}
	}
	
	/// <summary>
	/// Unhooks the callback and the world scroll here, so neither touches the sprite after it
	/// returns to the pool.
	/// </summary>
	void OnAnimationOnce(AnimationRange animRange) {
		finished = true;
		if(followWorld) {
			GameDependencies.addsManager.OnActualize-=Actualize;
		}
		sprite.OnAnimationOnce = null;
	}
	
	public void SetPos(float x, float y) {
		// Ignored once finished, since Update hands the sprite back to the pool on that tick.
		if(finished) return;
		sprite.position.x = x;
		sprite.position.y = y;
	}
	
	void Actualize(float dy) {
		if(sprite!=null) {
			sprite.position.y-=dy; 
		}
	}
	
	void SReset()
	{
	}
	
	void SEnd()
	{
	}
	
	// Update is called once per frame
	void Update () {
		if(finished) {
			frameCount++;
			// frameCount starts at 0, so this holds on the first finished Update and the sprite is
			// released that same tick.
			if(frameCount>=1) {
				if(sprite!=null) {
					SpritePoolGame.instance.pools.Release(sprite);
				}
				Feedback.instance.Release(this);
			}
		}
	}
	
	
	
}
