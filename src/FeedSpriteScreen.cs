/*
 * Shows a one-shot pooled sprite held at a fixed spot on screen relative to the main camera.
 * SBegin caches the template and animation, takes a sprite from the pool and derives a dock offset
 * from xDock and yDock. Each Update re-places the sprite at camera position plus that offset and
 * cameraOffset, so it stays put as the camera moves. When the animation ends, or at once when
 * there is none, the sprite returns to the pool, onComplete fires once and the feed is released.
 */
using UnityEngine;
using AW.Graphics;

public class FeedSpriteScreen : Feed {

	public string spriteTemplateId;
	public string animationId;
	public string poolId;
	public float zPos;
	public Vector2 cameraOffset;
	public FeedSpriteScreenDock xDock = FeedSpriteScreenDock.CENTER;
	public FeedSpriteScreenDock yDock = FeedSpriteScreenDock.CENTER;
		
	SpriteTemplate template;
	Sprite sprite;
	AnimationRange animRange;
	bool finished;
	int frameCount;
	
	Transform mCamTr;
	public OnComplete onComplete;
	
	bool noAnim;
	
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
		if(template==null) {
			template=SpriteManager.instance.GetTemplate(spriteTemplateId);
			if(template==null) {
				Debug.LogError(spriteTemplateId + " not found");
				return;
			}		
			animRange = template.GetAnimationRangeFromLabel(animationId);
			if(animRange==null) {
				// noAnim is cached along with the template and never cleared, so it holds for
				// every later begin.
				Debug.Log(spriteTemplateId+ ": no anim set");
				// Without an animation there is nothing to play: the feed ends on its next Update.
				noAnim = true;
			}	
		}
		
		sprite = SpritePoolGame.instance.pools.Get(poolId);
		if(sprite==null) {
			
			Debug.LogError("cant get sprite");
			// Nothing to show: the feed ends on its next Update.
			finished = true;
			return;
		}
		// With no animation this is already true, and Update ends the feed on its next tick.
		finished = noAnim;
		frameCount=0;
		sprite.Begin();
		sprite.OnAnimationOnce = OnAnimationOnce;
		if(!noAnim) {
			sprite.SetAnimation(animRange, Sprite.WrapMode.Once);
		}
		
		// Offsets are half the screen size in pixels, integer-halved: a 961-wide screen gives 480
		// for RIGHT and -480 for LEFT.
		if(xDock == FeedSpriteScreenDock.LEFT) xPos = -Screen.width/2;
		if(xDock == FeedSpriteScreenDock.CENTER) xPos = 0;
		if(xDock == FeedSpriteScreenDock.RIGHT) xPos = Screen.width/2;
		if(yDock == FeedSpriteScreenDock.TOP) yPos = Screen.height/2;
		if(yDock == FeedSpriteScreenDock.CENTER) yPos = 0;
		if(yDock == FeedSpriteScreenDock.BOTTOM) yPos = -Screen.height/2;
		
		mCamTr = Camera.mainCamera.transform;
		
		// Same placement as Update, so the sprite is in place before the first tick.
		tPos = mCamTr.position;
		tPos.z = zPos;
		tPos.x += xPos + cameraOffset.x;
		tPos.y += yPos + cameraOffset.y;
		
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
	
	/// <summary>
	/// Dock offsets computed in SBegin and reused every Update.
	/// </summary>
	float xPos;
	float yPos;
	// Update is called once per frame
	void Update () {
		if(sprite!=null) {
			tPos = mCamTr.position;
			tPos.z = zPos;
			tPos.x += xPos + cameraOffset.x;
			tPos.y += yPos + cameraOffset.y;
			
			sprite.position = tPos;
		}
		
		if(finished) {
			frameCount++;
			if(frameCount>=1) {
				if(sprite!=null) {
					SpritePoolGame.instance.pools.Release(sprite);
				}
				if(onComplete!=null) {
					onComplete.Invoke();
					// Cleared after the call so a reused feed does not fire an old callback again.
					onComplete = null;
				}
				Feedback.instance.Release(this);
			}
		}
	}
}
