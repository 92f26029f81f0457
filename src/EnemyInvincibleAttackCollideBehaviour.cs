/*
 * Handles an enemy that ordinary attacks cannot kill. A hit inside its radius deflects it: the
 * enemy is pushed along the penetration direction with a speed that fades out over one second. An
 * impact effect follows it, a sound plays and a goal count is reported. Further hits are ignored
 * for 0.4 s after each deflection. Only a smart-bomb checker removes it, with a puff effect and a
 * kill report to the locator.
 */
using UnityEngine;

public class EnemyInvincibleAttackCollideBehaviour : EntityBehaviour,IAttackColisionableBehaviour,IUpdateableBehaviour
{   
    public float radius = 30;    
    
    Vector3 collidePos;
    Vector3 penetration;

    Feedback.Frame frame = new Feedback.Frame();

    bool canCollideAgain = true;
    float collideAgainTimeCounter;

    FeedSpriteNew feed;

    float startVelocity;
    bool startMove;
    float moveM;
    float moveCant;
    Vector3 moveDir;

    public EnemyInvincibleAttackCollideBehaviour(Entity entity) : base(entity) 
    {
        collidePos.x = 0;
        penetration.x = 0;
    }    

    public virtual void OnAttackCollide(Vector3 collidePos, Vector3 penetration)
    {
        if(!canCollideAgain)
        {
            return;
        }

        // Starts the 0.4 s cooldown.
        canCollideAgain = false;
        collideAgainTimeCounter = 0;
        
        // The normalised penetration gives only the push direction; its length does not change the
        // push.
        moveDir = penetration.normalized;

        startMove = true;
        moveM = 0;
        startVelocity = 8;

        frame.position.x = entity.position.x;
        frame.position.y = entity.position.y;
        frame.position.z = 100;

        feed = Feedback.instance.Get(FeedIndexer.indexInvincibleImpactFX,frame) as FeedSpriteNew;
        
        AudioListenerController.instance.PlaySound(GameSounds.attack_deflected);

        if(GoalsController.instance != null)
        {
            // The goal key is the push prefix joined to this entity's id, increased by 1.
            GoalsController.instance.gm.UpdateGoals(GoalsController.push + entity.id,string.Empty,1,true);
        }
    }

    public void OnAttackCollideSmartBomb(Vector3 collidePos, Vector3 penetration)
    {

        entity.ClearCall();

        frame.position.x = entity.position.x;
        frame.position.y = entity.position.y;
        frame.position.z = entity.position.z;

        Feedback.instance.Get(FeedIndexer.indexEnemyPuff,frame);
        entity.locator.EnemyKilled(entity);
    }

    public override void Start()
    {
        
    }

    public bool CanCollideAttack()
    {
        return true;
    }

    public void AttackCollide(ICollisionChecker collisionChecker)
    {
        // The kind of checker decides the outcome: a smart bomb kills, any other checker deflects.
        if(collisionChecker is SmartBombCollisionChecker)
        {
            if(collisionChecker.CheckCircleCollision(entity.position,radius,out collidePos,out penetration))
            {
                OnAttackCollideSmartBomb(collidePos, penetration);
            }
        }
        else
        {
            if(collisionChecker.CheckCircleCollision(entity.position,radius,out collidePos,out penetration))
            {
                OnAttackCollide(collidePos,penetration);
            }
        }
    }

    public bool NeedsUpdate()
    {
        // Reports true only while the push is moving. Because the cooldown counter lives in the
        // same Update calls, and the push lasts about 1 s against a 0.4 s cooldown, the cooldown
        // runs out during the push.
        return startMove;
    }

    public void Update(float deltaY, float dt)
    {
        if(!canCollideAgain)
        {
            collideAgainTimeCounter+= Time.deltaTime;

            if(collideAgainTimeCounter >= 0.4f)
            {
                canCollideAgain = true;
            }
        }

        if(startMove)
        {
            if(feed != null)
            {
                feed.SetPos(entity.position.x,entity.position.y);
            }
            
            moveM += Time.deltaTime;

            if(moveM >= 1)
            {
                moveM = 1;
                startMove = false;
            }

            // The step shrinks from 8 units per frame to 0 as moveM goes from 0 to 1; it is a
            // per-frame distance and is not scaled by dt.
            moveCant = AnimationFunctions.easeOutQuad(startVelocity,0,moveM);    

            entity.Move(moveDir.x * moveCant,moveDir.y * moveCant);
        }
    }
}
