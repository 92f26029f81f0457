/*
 * Moves an enemy that patrols back and forth along x over activeLength, easing each leg and
 * flipping to face the new direction at each end. It either starts moving when spawned or waits
 * until a body collision with its activation box, which is offset from it by activationCenter. The
 * type chooses the sprite pool, the leg speed, the attack animation pair, and whether the end
 * animation hands back to looping idles. NeedsUpdate returns updateMove, so Update only runs once
 * the enemy is active. The animation callbacks run in order: start, then end, then idle.
 */
using UnityEngine;

public class EnemyHorizontalMoveBehaviour : EntityBehaviour,IBodyColisionableBehaviour,IDrawGizmosBehaviour,IUpdateableBehaviour
{    
    public Vector2 activationCenter = Vector2.zero;
    public float halfSizeX = 100.0f;
    public float halfSizeY = 100.0f;

    public EnemyHorMoveType type;

    SpriteEntity spEntity;
    float speed = 0.1f;

    AABB aabb;
    public float activeLength;
    /// <summary>
    /// Moving on spawn also turns off body collision and the activation-box gizmo.
    /// </summary>
    public bool moveOnSpawn;

    public HoleInfo hInfo;

    bool updateMove;
    float t;
    
    float targetPosX;
    float startPosX;

    float prevPosX;
    float tPosX;

    static SpriteTemplate template;
    AnimationRange animStart;
    AnimationRange animEnd;

    static AnimationRange[] anims = new AnimationRange[10];

    bool playingStart;
    bool playingEnd;

    bool playOne;
    bool playedOneFinish;

    public EnemyHorizontalMoveBehaviour(Entity entity) : base(entity) 
    {     
        spEntity = entity as SpriteEntity;       

        aabb = new AABB();

        if(template == null)
        {
            template = SpriteManager.instance.GetTemplate("horMoveEnemy");
        }

        if(anims[0] == null)
        {
            anims[0] = template.GetAnimationRangeFromLabel("idle01");
        }

        if(anims[1] == null)
        {
            anims[1] = template.GetAnimationRangeFromLabel("idle02");
        }

        if(anims[2] == null)
        {
            anims[2] = template.GetAnimationRangeFromLabel("idle03");
        }

        if(anims[3] == null)
        {
            anims[3] = template.GetAnimationRangeFromLabel("idle04");
        }

        if(anims[4] == null)
        {
            anims[4] = template.GetAnimationRangeFromLabel("idle05");
        }

        if(anims[5] == null)
        {
            anims[5] = template.GetAnimationRangeFromLabel("die");
        }

        if(anims[6] == null)
        {
            anims[6] = template.GetAnimationRangeFromLabel("attack01Begin");
        }

        if(anims[7] == null)
        {
            anims[7] = template.GetAnimationRangeFromLabel("attack01End");
        }

        if(anims[8] == null)
        {
            anims[8] = template.GetAnimationRangeFromLabel("attack02Begin");
        }

        if(anims[9] == null)
        {
            anims[9] = template.GetAnimationRangeFromLabel("attack02End");
        }
    }
    
    public override void Start()
    {
        if(type == EnemyHorMoveType.NORMAL)
        {
            spEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_HorMoveEnemy);
        }
        else
        {
            spEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_HorMoveEnemyFast);
        }
        
        spEntity.sprite.Begin();        
        spEntity.sprite.OnAnimationOnce = OnAnimationOnce;
        // Picks idle 0 to 3 (4 only when Random.value is exactly 1).
        spEntity.sprite.SetAnimation(anims[(int)(Random.value * 4)],Sprite.WrapMode.Once);
        
        // The sign of activeLength decides the facing: a negative length mirrors the sprite.
        if(activeLength >= 0)
        {
            spEntity.sprite.scale.x = 1;
        }
        else
        {
            spEntity.sprite.scale.x = -1;
        }

        if(type == EnemyHorMoveType.NORMAL)
        {
            // At this speed, t reaches 1 after about 3.3 s at time scale 1; the fast type's 0.6
            // takes about 1.7 s.
            speed = 0.3f;
            animStart = anims[6];
            animEnd = anims[7];
            playOne = false;

            entity.id = EntityPools.EnemyHorizontalMove + "_Normal";            
        }
        else
        {
            speed = 0.6f;
            animStart = anims[8];
            animEnd = anims[9];
            playOne = true;

            entity.id = EntityPools.EnemyHorizontalMove + "_Fast";
        }       

        aabb.halfSizeX = halfSizeX;
        aabb.halfSizeY = halfSizeY;

        t = 0.0f;

        prevPosX = 0.0f;
        tPosX = 0.0f;

        // targetPosX is an offset from the leg's start, not an absolute x.
        targetPosX = activeLength;
        startPosX = entity.position.x;
        
        // The box x is fixed here at start; CheckBodyCollide updates only its y, so the box
        // follows vertical movement but not the patrol.
        aabb.center.x = entity.position.x + activationCenter.x;
        aabb.center.y = entity.position.y + activationCenter.y;
                        
        playingStart = false;
        playingEnd = false;

        playedOneFinish = false;

        if(moveOnSpawn)
        {
            updateMove = true;
            PlayStartAnim();
        }
        else
        {
            updateMove = false;
        }
    }

    void OnAnimationOnce(AnimationRange animRange)
    {
        spEntity.sprite.SetAnimation(anims[(int)(Random.value * 4)],Sprite.WrapMode.Once);
    }

    void OnAnimationOnceStart(AnimationRange animRange)
    {
        PlayEndAnim();
    }

    /// <summary>
    /// The guard stops repeated collisions on consecutive frames from restarting the start
    /// animation; Update clears the flags at each leg end, so it plays again once per leg.
    /// </summary>
    void PlayStartAnim()
    {
        if(playingStart)
        {
            return;
        }

        playedOneFinish = false;

        playingStart = true;
        playingEnd = false;
        
        spEntity.sprite.OnAnimationOnce = OnAnimationOnceStart;
        spEntity.sprite.SetAnimation(animStart,Sprite.WrapMode.Once);        
    }

    void PlayEndAnim()
    {
        if(playingEnd)
        {
            return;
        }

        playingEnd = true;

        spEntity.sprite.SetAnimation(animEnd,Sprite.WrapMode.Once);

        // The normal type returns to random looping idles after the end animation; the fast type
        // clears the callback, and its idle is started from Update halfway through the leg
        // instead.
        if(!playOne)
        {
            spEntity.sprite.OnAnimationOnce = OnAnimationOnce;
        }
        else
        {
            spEntity.sprite.OnAnimationOnce = null;
        }
    }
    
    public bool NeedsUpdate()
    {
        return updateMove;
    }

    public void Update(float deltaY, float dt)
    {
        t += dt * speed * TimeScale.scale;

        if(t >= 1.0f)
        {
            t = 1.0f;            

            // The direction reverses, for example from 200 to -200, and the new leg starts at the
            // current x.
            activeLength *= -1;

            if(activeLength >= 0)
            {
                spEntity.sprite.scale.x = 1;
            }
            else
            {
                spEntity.sprite.scale.x = -1;
            }

            t = 0.0f;

            prevPosX = 0.0f;
            tPosX = 0.0f;

            targetPosX = activeLength;
            startPosX = entity.position.x;

            playingStart = false; 
            playingEnd = false;            
            
            playedOneFinish = false;

            PlayStartAnim();

            AudioListenerController.instance.PlaySound(GameSounds.bubble_bounce);
        }

        // For the fast type, a random idle starts once per leg when t reaches 0.5.
        if(playOne)
        {
            if(!playedOneFinish)
            {
                if(t >= 0.5f)
                {
                    playedOneFinish = true;
                    OnAnimationOnce(null);
                }
            }
        }
        
        prevPosX = tPosX;        
        // Moves by the change in the eased offset, so only this leg's progress is added to the
        // entity's x.
        tPosX = AnimationFunctions.easeOutQuad(0,targetPosX,t);

        entity.Move(tPosX - prevPosX,0);
    }

    public bool CanCollideBody()
    {
        if(moveOnSpawn)
        {
            return false;
        }

        return true;
    }

    public bool CheckBodyCollide(ICollisionChecker collisionChecker,out Vector3 collidePos,out Vector3 penetration)
    {
        aabb.center.y = entity.position.y + activationCenter.y;

        if(collisionChecker.CheckAABBCollision(aabb,out collidePos, out penetration))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Every collision variant activates the patrol in the same way.
    /// </summary>
    public void OnBodyCollide(Vector3 collidePos,Vector3 penetration)
    {         
        updateMove = true;

        PlayStartAnim();
    }

    public void OnBodyCollideBlink(Vector3 collidePos,Vector3 penetration)
    {
        updateMove = true;

        PlayStartAnim();
    }

    public void OnBodyCollideBullRush(Vector3 collidePos, Vector3 penetration)
    {
        updateMove = true;

        PlayStartAnim();
    }
    
    public void OnDrawGizmos()
    {
        if(!moveOnSpawn)
        {
            GameUtil.DrawGizmoAABB(aabb,Color.green);
            Gizmos.color = Color.green;
            Gizmos.DrawLine(entity.position,new Vector3(aabb.center.x,aabb.center.y,entity.position.z));
        }        
        
        Gizmos.color = Color.blue;
        // The blue line shows the current leg, from its start x to start x plus targetPosX.
        Gizmos.DrawLine(new Vector3(startPosX,entity.position.y,0.0f),new Vector3(startPosX + targetPosX, entity.position.y, 0.0f));
    }    
}
