/*
 * Drives one orb of a coin chain: it takes a pooled sprite on Start, is collected when the head
 * touches its circle, reports to its Chain, and plays a red then an explode animation once the
 * chain finishes. SetChain must be called before Collect runs, or an error is logged. The first
 * orb starts the chain when it comes down to y 900, and it resets the chain's sound pitch. An orb
 * that falls below y 490 while neither collected nor finished forces the chain to finish and shows
 * a missed message. Below y -1 it counts as off map and the orb is released.
 */
using UnityEngine;

public class CoinChainBehaviour : EntityBehaviour, IDrawGizmosBehaviour, IHeadColisionableBehaviour, IMapCheckerBehaviour,IUpdateableBehaviour
{             
    public float radius = 12f;

    public int indexChain;
    public int indexChainDestroy;
    Vector3 collidePos;
    SpriteEntity swEntity;
    bool isLast;
    bool isFirst;
    Chain chain;

    Feedback.Frame frame = new Feedback.Frame();
    
    bool collected;
	bool finished;
	bool completed;

    static SpriteTemplate template = null;
    /// <summary>
    /// Shared by every orb and filled by the first constructor: 0 on, 1 off, 2 red, 3 explode.
    /// </summary>
    static AnimationRange[] anims = new AnimationRange[4];

    int scValue;
    float redCounter;
    float redTime;
    /// <summary>
    /// The delay before the red animation is this value times indexChainDestroy, so orbs turn red
    /// one after another; for example, index 5 waits 0.15 s.
    /// </summary>
    float redTimeBase = 0.03f;
    bool playRed;
    bool playExplode;

    float explodeCounter;
    float explodeDelayTime = 0.6f;

    bool firstStarted;

    public CoinChainBehaviour(Entity entity) : base(entity) 
    {
        swEntity = entity as SpriteEntity;

        collidePos.x = 0;

        radius = 12.0f;

        if(template == null)
        {            
            template = SpritePoolGame.instance.pools.templateOrbChain;
        }

        if(anims[0] == null)
        {
            anims[0] = template.GetAnimationRangeFromLabel("orbOn");
        }

        if(anims[1] == null)
        {
            anims[1] = template.GetAnimationRangeFromLabel("orbOff");
        }

        if(anims[2] == null)
        {
            anims[2] = template.GetAnimationRangeFromLabel("orbRed");
        }

        if(anims[3] == null)
        {
            anims[3] = template.GetAnimationRangeFromLabel("orbExplode");
        }
    }
    
    /// <summary>
    /// Every flag is reset because pooled instances are started again; first and last orbs alike
    /// begin on the looping off animation.
    /// </summary>
    public override void Start()
    {
        collected = false;
        finished = false;
        completed = false;
        playRed = false;
        playExplode = false;
        firstStarted = false;

        if(isLast)
        {
            swEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_OrbChain);
            swEntity.sprite.Begin();
            swEntity.sprite.SetAnimation(anims[1],Sprite.WrapMode.Loop);
        }
        else
        {
            swEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_OrbChain);
            swEntity.sprite.Begin();
            swEntity.sprite.SetAnimation(anims[1],Sprite.WrapMode.Loop);
        }
    }

    public bool CheckOutsideMap()
    {
        // The miss line at 490 is much higher than the off-map line at -1, so an orb is reported
        // missed well before it is removed.
        if(swEntity.position.y < 490 && !collected && !finished)
        {
            chain.ForceFinish();
            frame.position.x = entity.position.x;
            frame.position.y = entity.position.y;
            frame.position.z = -1;       

            FeedTextINTN feed = Feedback.instance.Get(FeedIndexer.indexFeedText2, frame) as FeedTextINTN;  

            if(feed != null)
            {
                if(Localizator.instance != null)
                {
                    feed.SetText(Localizator.instance.Apply("inGameMissed"), Color.red);
                }
                else
                {
                    feed.SetText("MISSED", Color.red);
                }                
            }

            AudioListenerController.instance.PlaySound(GameSounds.chain_lost);

            Metrics.Chain("Lost");
        }

        
        if(swEntity.position.y < -1f)
        {
            return true;
        }

        return false;
    }

    public void OnOutsideMap()
    {
        // While its chain is still live, the orb is handed back to the chain; it is cleared from
        // the map in every case.
        if(!finished && !completed)
        {
            chain.ReleaseCoin(this);
        }

        swEntity.ClearCall();   
    }
    
    public bool CanCollideHead()
    {
        return true;
    }

    public bool CheckHeadCollide(ICollisionChecker collisionChecker,out Vector3 collidePos,out Vector3 penetration)
    {        
        // The out parameter hides the field; the field receives the hit point and is copied out
        // whether or not there was a hit.
        if(collisionChecker.CheckCircleCollision(entity.position,radius,out this.collidePos,out penetration))
        {
            collidePos = this.collidePos;
            return true;
        }
        
        collidePos = this.collidePos;
        return false;
    }

    public void OnHeadCollide(Vector3 collidePos,Vector3 penetration)
    {
        Collect();
    }    

    public void OnHeadCollideBlink(Vector3 collidePos,Vector3 penetration)
    {                    
        Collect();
    }

    public void OnHeadCollideBullRush(Vector3 collidePos, Vector3 penetration)
    {
        Collect();
    }

    void Collect()
    {
        // Any repeat hit is ignored. The collected flag is also set when the chain has already
        // finished, so the orb can no longer trigger the miss check.
        if(collected)
        {
            return;
        }   

        if(chain == null)
        {
            Debug.LogError("chain not set");
        }
        
        collected = true;

        if(finished)
        {
            return;
        }       
        
        chain.Collected(this);
        SetScore();
        swEntity.sprite.SetAnimation(anims[0],Sprite.WrapMode.Loop);

        // The pitch rises by 0.02 with each pickup: 1.0 after the first orb starts, then 1.02,
        // 1.04 and so on.
        AudioListenerController.instance.PlaySound(GameSounds.chain_started).source.pitch = chain.pitchSound;
        chain.pitchSound += 0.02f;
    }

    public void SetChain(Chain chain)
    {
        this.chain = chain;
    }

    public void SetIsLast(bool isLast)
    {
        this.isLast = isLast;
    }

    public void SetIsFirst(bool isFirst)
    {
        this.isFirst = isFirst;
    }

    public void ChainFinished()
    {
        // Runs at most once per start; the last orb also asks the chain to explode.
        if(finished)
        {
            return;
        }        

        finished = true;
        playRed = true;
        redCounter = 0;
        redTime = redTimeBase * indexChainDestroy;        

        if(isLast)
        {
            chain.CallExplode();
        }
    }

    public void Explode()
    {
        explodeCounter = 0;
        playExplode = true;
    }

    public void ChainCompleted()
    {
        if(completed)
        {
            return;
        }

        completed = true;
    }

    void SetScore()
    {
        frame.position.x = swEntity.position.x;
        frame.position.y = swEntity.position.y;
        frame.position.z = -1;       

        Feedback.instance.Get(FeedIndexer.indexCandyCoinSilver, frame);         
    }

    public void OnDrawGizmos()
    {        
        Utils.DrawXYCircleGizmo(entity.position,radius,Color.green);        
    }

    public bool NeedsUpdate()
    {
        return true;
    }

    public void Update(float deltaY, float dt)
    {
        // Runs once per start, on the first frame at or below y 900.
        if(isFirst && !firstStarted)
        {
            if(entity.position.y <= 900)
            {                
                chain.StartFirst(this);
                firstStarted = true;

                chain.pitchSound = 1;
                AudioListenerController.instance.PlaySound(GameSounds.chain_started).source.pitch = chain.pitchSound;
            }
        }

        // Waits the staggered redTime, then plays red a single time.
        if(playRed)
		{
			redCounter += dt;

			if(redCounter >= redTime)
			{
				playRed = false;
                swEntity.sprite.SetAnimation(anims[2],Sprite.WrapMode.Once);     
			}
		}

        // Plays the explode animation 0.6 s after Explode is called.
        if(playExplode)
        {
            explodeCounter += dt;

            if(explodeCounter >= explodeDelayTime)
            {
                playExplode = false;
                swEntity.sprite.SetAnimation(anims[3],Sprite.WrapMode.Once);  
            }
        }
    }
}
