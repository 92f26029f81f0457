/*
 * Moves an enemy that, after coming down to y 1100, wanders between random points inside a circle
 * of radius dist around its spawn point, easing along each leg. It plays random idle animations
 * before that. At y 1200 it switches to a looping rush animation, and at y 1100 to a looping
 * attack animation with a random horizontal flip and a sound.
 */
using UnityEngine;

public class EnemyFreeMoveBehaviour : EntityBehaviour,IUpdateableBehaviour
{
    SpriteEntity spEntity;

    Vector2 startPos;
    Vector2 targetPos;        

    public float dist;
    float t;

    bool updateMove;

    bool rushing;
    bool attacking;

    Vector3 tmpMovePos = Vector3.zero;
    Vector3 prevMovePos = Vector3.zero;

    static SpriteTemplate template = null;
    static AnimationRange[] anims = new AnimationRange[6];

    public EnemyFreeMoveBehaviour(Entity entity) : base(entity) 
    {     
        spEntity = entity as SpriteEntity;       

        if(template == null)
        {
            template = SpriteManager.instance.GetTemplate("freeMovEnemy");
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
            anims[3] = template.GetAnimationRangeFromLabel("attack01");
        }

        if(anims[4] == null)
        {
            anims[4] = template.GetAnimationRangeFromLabel("attack02");
        }

        if(anims[5] == null)
        {
            anims[5] = template.GetAnimationRangeFromLabel("die");
        }
    }
    
    public override void Start()
    {
        spEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_FreeMovEnemy);
        spEntity.sprite.Begin();
        spEntity.sprite.scale.x = 1;
        spEntity.sprite.OnAnimationOnce = OnAnimationOnce;
        // Picks idle 0 or 1, and 2 only when Random.value returns exactly 1.
        spEntity.sprite.SetAnimation(anims[(int)(Random.value * 2)],Sprite.WrapMode.Once);
        
        startPos.x = 0;
        startPos.y = 0;       

        // Targets are offsets from the spawn point, not world positions, so dist must be set
        // before Start.
        targetPos = Random.insideUnitCircle;
        targetPos.x *= dist;
        targetPos.y *= dist;
        
        t = 0.0f;

        updateMove = false;
        attacking = false;
        rushing = false;

        tmpMovePos = Vector3.zero;
    }

    /// <summary>
    /// Each time a Once idle ends, the facing is reset and another random idle is picked.
    /// </summary>
    void OnAnimationOnce(AnimationRange animRange)
    {
        spEntity.sprite.scale.x = 1;
        spEntity.sprite.SetAnimation(anims[(int)(Random.value * 2)],Sprite.WrapMode.Once);
    }
    
    public bool NeedsUpdate()
    {
        return true;
    }

    public void Update(float deltaY, float dt)
    {
        // Both checks run on every frame; the guards in StartRush and StartAttack make each one
        // happen only once. A frame that crosses both lines starts the rush and then the attack.
        if(entity.position.y <= 1200.0f)
        {           
            StartRush();
        }

        if(entity.position.y <= 1100.0f)
        {
            updateMove = true;
            StartAttack();
        }

        if(updateMove)
        {
            t += dt * TimeScale.scale;

            // The entity is moved by the change between consecutive eased offsets, so any other
            // movement applied to it, such as scrolling, is kept.
            prevMovePos.x = tmpMovePos.x;
            prevMovePos.y = tmpMovePos.y;

            tmpMovePos.x = AnimationFunctions.easeInOutQuad(startPos.x,targetPos.x,t);
            tmpMovePos.y = AnimationFunctions.easeInOutQuad(startPos.y,targetPos.y,t);  

            entity.Move(tmpMovePos.x - prevMovePos.x,tmpMovePos.y - prevMovePos.y);

            // The next leg starts from the old target; any t beyond 1 is dropped.
            if(t >= 1.0f)
            {
                t = 0.0f;
                
                startPos.x = targetPos.x;
                startPos.y = targetPos.y;

                targetPos = Random.insideUnitCircle;
                targetPos.x *= dist;
                targetPos.y *= dist;
            }
        }
    }

    void StartRush()
    {
        if(rushing)
        {
            return;
        }       

        rushing = true;

        spEntity.sprite.SetAnimation(anims[1],Sprite.WrapMode.Loop);
    }

    void StartAttack()
    {
        if(attacking)
        {
            return;
        }       

        attacking = true;

        // Faces left or right with even odds.
        if(Random.value > 0.5f)
        {
            spEntity.sprite.scale.x = -1;
        }
        else
        {
            spEntity.sprite.scale.x = 1;
        }

        spEntity.sprite.SetAnimation(anims[3],Sprite.WrapMode.Loop);

        AudioListenerController.instance.PlaySound(GameSounds.whirl_enemy_appears);
    }
}
