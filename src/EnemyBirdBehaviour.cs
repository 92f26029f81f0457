/*
 * Moves a bird enemy: it stays in place until it comes down to y 1000, then moves along +y with
 * eased speed for about one second. It then plays a one-off animation, plays its sound, and from
 * then on moves along -y at 500 units per second, scaled by TimeScale.
 */
using UnityEngine;

public class EnemyBirdBehaviour : EntityBehaviour,IUpdateableBehaviour
{    
    SpriteEntity spEntity;
    bool movingUp;
    bool movingDown;

    float speedUp;
    float targetSpeed;
    float count;

    static SpriteTemplate template = null;
    static AnimationRange[] anims = new AnimationRange[4];

    public EnemyBirdBehaviour(Entity entity) : base(entity) 
    {   
        spEntity = entity as SpriteEntity;                                       
        
         if(template == null)
        {
            template = SpriteManager.instance.GetTemplate("stillEnemyBird");
        }

        if(anims[0] == null)
        {
            anims[0] = template.GetAnimationRangeFromLabel("idle01");
        }

        if(anims[1] == null)
        {
            anims[1] = template.GetAnimationRangeFromLabel("idle03");
        }

        if(anims[2] == null)
        {
            anims[2] = template.GetAnimationRangeFromLabel("idle04");
        }

        if(anims[3] == null)
        {
            anims[3] = template.GetAnimationRangeFromLabel("idle05");
        }
    }
    
    public override void Start()
    {
        spEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_enemyBird);
        spEntity.sprite.Begin();        
        spEntity.sprite.SetAnimation(anims[0],Sprite.WrapMode.Loop);        

        movingUp = false;
        movingDown = false;

        speedUp = 0;
        count = 0;
    }
    
    public bool NeedsUpdate()
    {
        return true;
    }

    public void Update(float deltaY, float dt)
    {
        if(!movingUp)
        {
            if(entity.position.y <= 1000)
            {
                movingUp = true;
            }

            // This is set on every frame until movingUp turns true, including the frame on which
            // it does.
            spEntity.sprite.SetAnimation(anims[1],Sprite.WrapMode.Once);
        }        

        if(!movingDown && movingUp)
        {
            // The target speed is recomputed each frame, so it follows the dragon's current speed
            // plus 400.
            targetSpeed = GameDependencies.dragon.speed + 400;
            // This counts real frame time, not the dt argument, so the ramp lasts about one
            // second.
            count += Time.deltaTime / 1.0f;

            if(count >= 1.0f)
            {
                count = 1.0f;
                movingDown = true;                
                spEntity.sprite.OnAnimationOnce = OnAnimationOnce;
                spEntity.sprite.SetAnimation(anims[3],Sprite.WrapMode.Once);

                AudioListenerController.instance.PlaySound(GameSounds.bird_enemy_appears);
            }

            // Eases the speed from 0 up to targetSpeed as count goes from 0 to 1.
            speedUp = AnimationFunctions.easeInOutQuad(0,targetSpeed,count);

            entity.Move(0,speedUp * dt * TimeScale.scale);
        }

        if(movingDown)
        {
            entity.Move(0, -500 * dt * TimeScale.scale);
        }
    }

    /// <summary>
    /// The callback removes itself, so after the appear-stage animation ends only one more idle
    /// animation is played, once.
    /// </summary>
    void OnAnimationOnce(AnimationRange animRange)
    {
        spEntity.sprite.OnAnimationOnce = null;
        spEntity.sprite.SetAnimation(anims[1],Sprite.WrapMode.Once);
    }
}
