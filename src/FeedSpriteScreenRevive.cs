/*
 * Keeps a pooled one-shot sprite at a docked spot relative to the main camera, like
 * FeedSpriteScreen, but adds a timed slide: the sprite holds for 1.5 s, then eases 500 units
 * downward over about 1 s. SBegin resets the slide state and places the sprite. Update advances
 * the slide and re-places the sprite from the camera with movingY added. When the animation ends,
 * the sprite returns to the pool, onComplete fires once and the feed is released.
 */
using UnityEngine;
using AW.Graphics;

public class FeedSpriteScreenRevive : Feed {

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
	
	bool moving;
	bool movingEnded;
	float xPos;
	float yPos;
	float movingY = 0;
	float timeCounter = 0;
	
	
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
		// Slide state is reset before the template lookup, so a reused feed restarts its hold
		// phase even if a lookup fails.
		moving = false;
		timeCounter = 0;
		movingY = 0;
		movingEnded = false;
		
		if(template==null) {
			template=SpriteManager.instance.GetTemplate(spriteTemplateId);
			if(template==null) {
				Debug.LogError(spriteTemplateId + " not found");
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
			Debug.LogError("cant get sprite");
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
		
		if(xDock == FeedSpriteScreenDock.LEFT) xPos = -Screen.width/2;
		if(xDock == FeedSpriteScreenDock.CENTER) xPos = 0;
		if(xDock == FeedSpriteScreenDock.RIGHT) xPos = Screen.width/2;
		if(yDock == FeedSpriteScreenDock.TOP) yPos = Screen.height/2;
		if(yDock == FeedSpriteScreenDock.CENTER) yPos = 0;
		if(yDock == FeedSpriteScreenDock.BOTTOM) yPos = -Screen.height/2;
		
		mCamTr = Camera.mainCamera.transform;
		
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
	

	// Update is called once per frame
	void Update () {
		// Both phases share timeCounter: the hold counts to 1.5 s and resets it to 0, then the
		// slide counts to 1.
		if(!movingEnded) {
			if(moving) {
				timeCounter += Time.deltaTime / 1f;
				if(timeCounter >= 1f) {
					movingEnded = true;
				}
				// movingY follows AnimationFunctions.easeInOutQuad from 0 toward -500 as
				// timeCounter runs 0 to 1. It is still computed on the tick that sets movingEnded,
				// then left frozen.
				movingY = AnimationFunctions.easeInOutQuad(0f, -500f, timeCounter);
			}
			else {
				timeCounter += Time.deltaTime;
				if(timeCounter >= 1.5f) 
				{
					timeCounter = 0;
					moving = true;
				}
			}
		}
	
		if(sprite!=null) {
			tPos = mCamTr.position;
			tPos.z = zPos;
			tPos.x += xPos + cameraOffset.x;
			// The slide offset stacks on the dock offset and cameraOffset.
			tPos.y += yPos + cameraOffset.y + movingY;
			
			sprite.position = tPos;
		}
		
		// Finishing is independent of the slide, so the feed can be released mid-slide or after
		// it.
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
