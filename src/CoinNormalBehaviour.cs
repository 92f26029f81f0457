/*
 * Animates a gold coin: it plays an appear animation once, then loops either a spin or a bonus
 * animation, depending on whether the multiplier mode is above 1. The choice is checked again
 * every frame. The index field records the current animation (0 spin, 1 appear, 2 bonus), so
 * SetAnimation is only called when the choice changes.
 */
using UnityEngine;

public class CoinNormalBehaviour : EntityBehaviour, IUpdateableBehaviour
{   
    SpriteEntity spEntity;

    static SpriteTemplate template = null;
    /// <summary>
    /// Shared by every coin and loaded by the first constructor.
    /// </summary>
    static AnimationRange[] anims = new AnimationRange[3];

    int index = 0;

    public CoinNormalBehaviour(Entity entity) : base(entity) 
    {
        spEntity = entity as SpriteEntity;

        if(template == null)
        {
            template = SpritePoolGame.instance.pools.templateGoldenCoin;
        }

        if(anims[0] == null)
        {
            anims[0] = template.GetAnimationRangeFromLabel("coinSpin");
        }

        if(anims[1] == null)
        {
            anims[1] = template.GetAnimationRangeFromLabel("coinAppear");
        }

        if(anims[2] == null)
        {
            anims[2] = template.GetAnimationRangeFromLabel("coinBonus");
        }
    }
    
    public override void Start()
    {
        spEntity.sprite = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_goldenCoin);
        spEntity.sprite.Begin();        
        spEntity.sprite.OnAnimationOnce = OnAnimationOnce;
        spEntity.sprite.SetAnimation(anims[1],Sprite.WrapMode.Once);
        // Index 1 marks the appear animation as playing: Update leaves it be, and its end
        // switches to spin or bonus.
        index = 1;
    }

    /// <summary>
    /// Only the appear animation is played in Once mode, so this runs when it ends; because index
    /// is still 1, one of the two switches always fires and hands control to Update.
    /// </summary>
    void OnAnimationOnce(AnimationRange animRange)
    {
        
        if(GameDependencies.multiplierController.multiplierModeMultiplier > 1)
        {            
            if(index != 2)
            {
                spEntity.sprite.SetAnimation(anims[2],Sprite.WrapMode.Loop);
                index = 2;
            }
        }
        else
        {            
            if(index != 0)
            {
                spEntity.sprite.SetAnimation(anims[0],Sprite.WrapMode.Loop);
                index = 0;
            }            
        }
        
    }

    public bool NeedsUpdate()
    {
        return true;
    }

    /// <summary>
    /// For example, if the multiplier mode rises from 1 to 2 while the coin is spinning, index
    /// changes from 0 to 2 and the bonus animation is set once and then left alone.
    /// </summary>
    public void Update(float deltaY, float dt)
    {
        if(index == 1)
        {
            return;
        }

        if(GameDependencies.multiplierController.multiplierModeMultiplier > 1)
        {            
            if(index != 2)
            {
                spEntity.sprite.SetAnimation(anims[2],Sprite.WrapMode.Loop);
                index = 2;
            }
        }
        else
        {            
            if(index != 0)
            {
                spEntity.sprite.SetAnimation(anims[0],Sprite.WrapMode.Loop);
                index = 0;
            }            
        }        
    }
}
