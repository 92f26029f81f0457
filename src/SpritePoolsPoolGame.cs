/*
 * Builds and drives the in-game sprite pools. Init looks up every SpriteTemplate by name from
 * SpriteManager, creates three mesh containers for enemies, items and effects, then registers one
 * pool per sprite kind and keeps each returned index in a public id_ field. Each pool has a
 * private factory that starts a Sprite from its template inside one container and sets its offset,
 * time scaling or wrap mode, and all pools share ReleaseSprite. Update steps pool entries and then
 * the containers, and Restart destroys the containers. Init must run before Update or Restart,
 * which use the containers without null checks.
 */
using UnityEngine;

public class SpritePoolsPoolGame : GenericIndexedPoolsPool<Sprite> {

    /// <summary>
    /// Created in Init and handed by the factories to Sprite.Start as the target for their sprites;
    /// nothing in this class reassigns them outside Init.
    /// </summary>
    private MeshContainer containerEffects;
    private MeshContainer containerItems;
    private MeshContainer containerEnemies;

    //IDs
    public int id_StillEnemy;
    /// <summary>
    /// Like id_StillEnemy above, each id_ field holds the index CreatePool returned in Init. It
    /// reads 0 until Init has run.
    /// </summary>
    public int id_FreeMovEnemy;
    public int id_HorMoveEnemy;
    public int id_HorMoveEnemyFast;
    public int id_Bubble;
    public int id_StillInvincibleEnemy;
    public int id_goldenCoin;
    public int id_soulCard;
    public int id_bigCoin;
    public int id_coinFest;
    public int id_bonus;
    public int id_doubleSoul;
    public int id_hardCoin;    
    public int id_enemyExplode;
    public int id_impact;
    public int id_itemGlow;
    public int id_itemLife;
    public int id_OrbChain;
    public int id_hardCash_fb;
    public int id_invincibleImpact_fb;    
    public int id_coinFest_fb;
    public int id_doubleSoul_fb;
    public int id_bigCoin_fb;
    public int id_genericGlow_fb;
    public int id_lifeTaken;
    public int id_orbChainComplete;
    public int id_warpFX;
    public int id_itemBubble;
    public int id_bullRushFX;
    public int id_acquireFX;
    public int id_loseFX;
    public int id_bullRushText;
    public int id_revive;
    public int id_reviveExecute;
    public int id_bomb;
    public int id_enemyBird;
    
    //templates
    public SpriteTemplate templateBigCoin;
    /// <summary>
    /// As with templateBigCoin above, each template field is filled by a name lookup in Init and
    /// read by the matching factory when a pool creates a sprite.
    /// </summary>
    public SpriteTemplate templateCoinFest;
    public SpriteTemplate templateBonus;
    public SpriteTemplate templateDoubleSoul;
    public SpriteTemplate templateHardCoin;
    public SpriteTemplate templateGoldenCoin;    
    public SpriteTemplate templateCardSoul;
    public SpriteTemplate templateEnemyStill;
    public SpriteTemplate templateEnemyFreeMove;
    public SpriteTemplate templateEnemyHorMove;
    public SpriteTemplate templateEnemyHorMove2;
    public SpriteTemplate templateEnemyInvincible;
    public SpriteTemplate templateEnemyBubble;
    public SpriteTemplate templateExplode;
    public SpriteTemplate templateImpact;
    public SpriteTemplate templateItemGlow;
    public SpriteTemplate templateItemLife;
    public SpriteTemplate templateOrbChain;
    public SpriteTemplate templateHardCash_fb;
    public SpriteTemplate templateInvincibleImpact_fb;
    public SpriteTemplate templateCoinFest_fb;
    public SpriteTemplate templateDoubleSoul_fb;
    public SpriteTemplate templateBigCoin_fb;
    public SpriteTemplate templateGenericGlow_fb;
    public SpriteTemplate templateLifeTaken;
    public SpriteTemplate templateOrbChainComplete;
    public SpriteTemplate templateWarpFX;
    public SpriteTemplate templateItemBubble;
    public SpriteTemplate templateBullRushFX;
    public SpriteTemplate templateAcquireFX;
    public SpriteTemplate templateLoseFX;
    public SpriteTemplate templateBullRushText;
    public SpriteTemplate templateRevive;
    public SpriteTemplate templateReviveExecute;
    public SpriteTemplate templateBomb;
    public SpriteTemplate templateEnemyBird;
    
    /// <summary>
    /// Order matters here. Templates come first, because each container takes its material from a
    /// template's atlas. Containers come next, because every factory passes one to Sprite.Start and
    /// would pass null if a pool created a sprite before they existed. Pools are registered last.
    /// </summary>
    public void Init() {

        //templates
        templateBigCoin = SpriteManager.instance.GetTemplate("bigCoin");
        templateCoinFest = SpriteManager.instance.GetTemplate("coinFest");
        templateBonus = SpriteManager.instance.GetTemplate("bonus");
        templateDoubleSoul = SpriteManager.instance.GetTemplate("doubleSoul");
        templateHardCoin = SpriteManager.instance.GetTemplate("hardCoin");
        templateGoldenCoin = SpriteManager.instance.GetTemplate("goldenCoin");
        templateCardSoul = SpriteManager.instance.GetTemplate("cardSoul");
        templateEnemyStill = SpriteManager.instance.GetTemplate("stillEnemyIdle01");
        templateEnemyFreeMove = SpriteManager.instance.GetTemplate("freeMovEnemy");
        templateEnemyHorMove = SpriteManager.instance.GetTemplate("horMoveEnemy");
        templateEnemyHorMove2 = SpriteManager.instance.GetTemplate("horMoveEnemy2");
        templateEnemyInvincible = SpriteManager.instance.GetTemplate("stilInvincibleEnemy");
        templateEnemyBubble = SpriteManager.instance.GetTemplate("bubbleEnemy");
        templateExplode = SpriteManager.instance.GetTemplate("explode");
        templateImpact = SpriteManager.instance.GetTemplate("impact");
        templateItemGlow = SpriteManager.instance.GetTemplate("itemGlow");
        templateItemLife = SpriteManager.instance.GetTemplate("itemLife");
        templateOrbChain = SpriteManager.instance.GetTemplate("orbChain");
        templateHardCash_fb = SpriteManager.instance.GetTemplate("hardCoin_fb");
        templateInvincibleImpact_fb = SpriteManager.instance.GetTemplate("stilInvincibleEnemy_impactFx");
        templateCoinFest_fb = SpriteManager.instance.GetTemplate("coinFest_fb");
        templateDoubleSoul_fb = SpriteManager.instance.GetTemplate("doubleSoul_fb");
        templateBigCoin_fb = SpriteManager.instance.GetTemplate("bigCoinGlowFX");
        templateGenericGlow_fb = SpriteManager.instance.GetTemplate("genericGlow");
        templateLifeTaken = SpriteManager.instance.GetTemplate("itemLifeTaken");
        templateOrbChainComplete = SpriteManager.instance.GetTemplate("orbChainParticles");
        templateWarpFX = SpriteManager.instance.GetTemplate("warpFX");
        templateItemBubble = SpriteManager.instance.GetTemplate("itemBubble");
        templateBullRushFX = SpriteManager.instance.GetTemplate("bullRush");
        templateAcquireFX = SpriteManager.instance.GetTemplate("acquireFX");
        templateLoseFX = SpriteManager.instance.GetTemplate("loseFX");
        templateBullRushText = SpriteManager.instance.GetTemplate("bullRushTextAnim");
        templateRevive = SpriteManager.instance.GetTemplate("revive");
        templateReviveExecute = SpriteManager.instance.GetTemplate("revive");
        templateBomb = SpriteManager.instance.GetTemplate("smartBomb");
        templateEnemyBird = SpriteManager.instance.GetTemplate("stillEnemyBird");
        
        //containers
        //enemies
        containerEnemies = new MeshContainer();
        // Every enemy factory puts its sprite in this container, whichever template it starts
        // from, and the container's material comes from templateEnemyStill's atlas.
        containerEnemies.Start(templateEnemyStill.atlas.spriteMaterial, 600);
        containerEnemies.go.transform.position = new Vector3(0, 0, 40);
        //loots/items
        containerItems = new MeshContainer();
        // Items use the material of templateBigCoin's atlas. Coin, card, bonus, life, glow, orb
        // chain and item bubble sprites all go here.
        containerItems.Start(templateBigCoin.atlas.spriteMaterial, 250);
        containerItems.go.transform.position = new Vector3(0, 0, 50);        
        //effects
        containerEffects = new MeshContainer();
        // Effects use the material of templateImpact's atlas and sit at z -260, compared with 40
        // for enemies and 50 for items.
        containerEffects.Start(templateImpact.atlas.spriteMaterial, 300);
        containerEffects.go.transform.position = new Vector3(0, 0, -260);
        
        //pools
        id_StillEnemy = CreatePool(20, "stillEnemyIdle01", CreateStillEnemy, ReleaseSprite);
        // Every CreatePool call pairs a name, a private factory and ReleaseSprite. The first
        // argument ranges from 2 (bull rush, acquire, lose, revive) up to 250 (golden coins), and
        // the returned index goes into the matching id_ field.
        id_FreeMovEnemy = CreatePool(20, "freeMovEnemy", CreateFreeMovEnemy, ReleaseSprite);
        id_HorMoveEnemy = CreatePool(20, "horMoveEnemy", CreateHorMoveEnemy, ReleaseSprite);
        id_HorMoveEnemyFast = CreatePool(20, "horMoveEnemyFast", CreateHorMoveEnemyFast, ReleaseSprite);
        id_StillInvincibleEnemy = CreatePool(20, "stilInvincibleEnemy", CreateStillInvincibleEnemy, ReleaseSprite);
        id_Bubble = CreatePool(20, "bubbleEnemy", CreateBubble, ReleaseSprite);
        id_goldenCoin = CreatePool(250, "goldenCoin", CreateGoldenCoin, ReleaseSprite);
        id_OrbChain = CreatePool(25, "orbChain", CreateOrbChain, ReleaseSprite);
        id_soulCard = CreatePool(50, "cardSoul", CreateSoulCard, ReleaseSprite);
        id_bigCoin = CreatePool(30, "bigCoin", CreateBigCoin, ReleaseSprite);
        id_coinFest = CreatePool(10, "coinFest", CreateCoinFest, ReleaseSprite);
        id_bonus = CreatePool(10, "bonus", CreateBonus, ReleaseSprite);
        id_doubleSoul = CreatePool(10, "doubleSoul", CreateDoubleSoul, ReleaseSprite);
        id_hardCoin = CreatePool(10, "hardCoin", CreateHardCoin, ReleaseSprite);
        id_enemyExplode = CreatePool(20, "enemyExplode", CreateEnemyExplode, ReleaseSprite);
        id_impact = CreatePool(10, "impact", CreateImpact, ReleaseSprite);
        id_itemGlow = CreatePool(10, "itemGlow", CreateItemGlow, ReleaseSprite);
        id_itemLife = CreatePool(10, "itemLife", CreateItemLife, ReleaseSprite);
        id_hardCash_fb = CreatePool(5, "hardCash_fb", CreateHardCash_fb, ReleaseSprite);
        id_invincibleImpact_fb = CreatePool(5, "invincibleImpact_fb", CreateInvincibleImpact_fb, ReleaseSprite);
        id_coinFest_fb = CreatePool(3, "coinFest_fb", CreateCoinFest_fb, ReleaseSprite);
        id_doubleSoul_fb = CreatePool(3, "doubleSoul_fb", CreateDoubleSoul_fb, ReleaseSprite);
        id_bigCoin_fb = CreatePool(10, "bigCoin_fb", CreateBigCoin_fb, ReleaseSprite);
        id_genericGlow_fb = CreatePool(3, "genericGlow_fb", CreateGenericGlow_fb, ReleaseSprite);
        id_lifeTaken = CreatePool(3, "lifeTaken", CreateLifeTaken, ReleaseSprite);
        id_orbChainComplete = CreatePool(3, "orbChainComplete", CreateOrbChainComplete, ReleaseSprite);
        id_warpFX = CreatePool(3, "warpFX", CreateWarpFX, ReleaseSprite);
        id_itemBubble = CreatePool(10, "itemBubble", CreateItemBubble, ReleaseSprite);
        id_bullRushFX = CreatePool(2, "bullRushFX", CreateBullRushFX, ReleaseSprite);
        id_acquireFX = CreatePool(2, "acquireFX", CreateAcquireFX, ReleaseSprite);
        id_loseFX = CreatePool(2, "loseFX", CreateLoseFX, ReleaseSprite);
        id_bullRushText = CreatePool(2, "bullRushText", CreateBullRushText, ReleaseSprite);
        id_revive = CreatePool(2, "revive", CreateRevive, ReleaseSprite);
        id_reviveExecute = CreatePool(2, "reviveExecute", CreateReviveExecute, ReleaseSprite);
        id_bomb = CreatePool(30, "smartBomb", CreateSmartBomb, ReleaseSprite);
        id_enemyBird = CreatePool(20, "enemyBird", CreateEnemyBird, ReleaseSprite);
    }

    public void Update() {
        // Only entries with an index below pools[n].current are stepped; entries from current
        // upward are skipped. Each stepped entry is passed false, as in ReleaseSprite.
        for(int n=0; n<pools.Count; n++) {
            for(int i = 0; i < pools[n].current; i++) {
                pools[n].poolItems[i].Update(false);
            }    
        }
        
        // The containers update after every pool entry has been stepped this frame. They are
        // dereferenced without a null check, so Update must not run before Init.
        containerEffects.Update();
        containerItems.Update();
        containerEnemies.Update();
    }

    /// <summary>
    /// Only the containers are destroyed. Templates, pools and id_ fields keep their values, and
    /// the container fields keep referring to the destroyed objects until Init assigns new ones.
    /// </summary>
    public void Restart() {
        containerEffects.Destroy();
        containerItems.Destroy();
        containerEnemies.Destroy();    
    }

    
    /// <summary>
    /// Each factory builds one new sprite. Start binds it to a template and a container, then
    /// offset and flags are set on that instance, so every sprite this pool creates gets the same
    /// settings.
    /// </summary>
    private Sprite CreateStillEnemy() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyStill, containerEnemies);
        sprite.offset.x = -48;
        sprite.offset.y = -67;
        return sprite;
    }

    private Sprite CreateFreeMovEnemy() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyFreeMove, containerEnemies);
        sprite.offset.x = -62;
        sprite.offset.y = -68;
        return sprite;
    }

    private Sprite CreateHorMoveEnemy() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyHorMove, containerEnemies);
        sprite.offset.x = -48;
        sprite.offset.y = -85;
        return sprite;
    }

    /// <summary>
    /// Same container and offset (-48,-85) as CreateHorMoveEnemy; only the template differs, using
    /// templateEnemyHorMove2.
    /// </summary>
    private Sprite CreateHorMoveEnemyFast() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyHorMove2, containerEnemies);
        sprite.offset.x = -48;
        sprite.offset.y = -85;
        return sprite;
    }
    

    private Sprite CreateStillInvincibleEnemy() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyInvincible, containerEnemies);
        sprite.offset.x = -50;
        sprite.offset.y = -90;
        return sprite;
    }
    
    private Sprite CreateBubble() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyBubble, containerEnemies);
        sprite.offset.x = -90;
        sprite.offset.y = -90;
        return sprite;
    }
    
    /// <summary>
    /// The bird is the only enemy factory that sets timeScaled (to true); the other enemies keep
    /// whatever Sprite.Start leaves.
    /// </summary>
    private Sprite CreateEnemyBird() {
        Sprite sprite = new Sprite();
        sprite.Start(templateEnemyBird, containerEnemies);
        sprite.offset.x = -80;
        sprite.offset.y = -65;
        sprite.timeScaled = true;
        return sprite;
    }

    /// <summary>
    /// The item factories from here through CreateSoulCard set no offset, so those sprites keep
    /// whatever offset Sprite.Start gives them.
    /// </summary>
    private Sprite CreateBigCoin() {
        Sprite sprite = new Sprite();
        sprite.Start(templateBigCoin, containerItems);
        return sprite;
    }

    private Sprite CreateCoinFest() {
        Sprite sprite = new Sprite();
        sprite.Start(templateCoinFest, containerItems);
        return sprite;
    }

    private Sprite CreateBonus() {
        Sprite sprite = new Sprite();
        sprite.Start(templateBonus, containerItems);
        return sprite;
    }

    private Sprite CreateDoubleSoul() {
        Sprite sprite = new Sprite();
        sprite.Start(templateDoubleSoul, containerItems);
        return sprite;
    }

    private Sprite CreateHardCoin() {
        Sprite sprite = new Sprite();
        sprite.Start(templateHardCoin, containerItems);
        return sprite;
    }

    private Sprite CreateGoldenCoin() {
        Sprite sprite = new Sprite();
        sprite.Start(templateGoldenCoin, containerItems);
        return sprite;
    }
    
    
    private Sprite CreateSoulCard() {
        Sprite sprite = new Sprite();
        sprite.Start(templateCardSoul, containerItems);
        return sprite;
    }
    
    /// <summary>
    /// The life, glow, orb chain and item bubble items do set offsets, for example (-16,-16) for
    /// the orb chain and (-80,-80) for the item bubble.
    /// </summary>
    private Sprite CreateItemLife() {
        Sprite sprite = new Sprite();
        sprite.Start(templateItemLife, containerItems);
        sprite.offset.x = -23;
        sprite.offset.y = -50;
        return sprite;
    }
    
    private Sprite CreateItemGlow() {
        Sprite sprite = new Sprite();
        sprite.Start(templateItemGlow, containerItems);
        sprite.offset.x = -70;
        sprite.offset.y = -65;
        return sprite;
    }

    private Sprite CreateOrbChain() {
        Sprite sprite = new Sprite();
        sprite.Start(templateOrbChain, containerItems);
        sprite.offset.x = -16;
        sprite.offset.y = -16;
        return sprite;
    }
    
    private Sprite CreateItemBubble() {
        Sprite sprite = new Sprite();
        sprite.Start(templateItemBubble, containerItems);
        sprite.offset.x = -80;
        sprite.offset.y = -80;
        return sprite;
    }
    
    /// <summary>
    /// From here on, every factory targets containerEffects.
    /// </summary>
    private Sprite CreateEnemyExplode() {
        Sprite sprite = new Sprite();
        sprite.Start(templateExplode, containerEffects);
        sprite.offset.x = -65;
        sprite.offset.y = -65;
        return sprite;
    }

    private Sprite CreateImpact() {
        Sprite sprite = new Sprite();
        sprite.Start(templateImpact, containerEffects);
        sprite.offset.x = -135;
        sprite.offset.y = -105;
        // Impact turns time scaling off, as do the warp, acquire, lose, bull rush text and revive
        // effects.
        sprite.timeScaled = false;
        return sprite;
    }

    private Sprite CreateHardCash_fb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateHardCash_fb, containerEffects);
        sprite.offset.x = -180;
        sprite.offset.y = -200;
        return sprite;
    }

    private Sprite CreateInvincibleImpact_fb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateInvincibleImpact_fb, containerEffects);
        sprite.offset.x = -90;
        sprite.offset.y = -90;
        return sprite;
    }

    private Sprite CreateBigCoin_fb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateBigCoin_fb, containerEffects);;
        sprite.offset.x = -25;
        sprite.offset.y = -30;
        return sprite;
    }

    private Sprite CreateGenericGlow_fb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateGenericGlow_fb, containerEffects);
        sprite.offset.x = -65;
        sprite.offset.y = -70;
        return sprite;
    }

    private Sprite CreateLifeTaken() {
        Sprite sprite = new Sprite();
        sprite.Start(templateLifeTaken, containerEffects);
        sprite.offset.x = -50;
        sprite.offset.y = -75;
        return sprite;
    }

    private Sprite CreateOrbChainComplete() {
        Sprite sprite = new Sprite();
        sprite.Start(templateOrbChainComplete, containerEffects);
        sprite.offset.x = -80;
        sprite.offset.y = -152;
        return sprite;
    }

    /// <summary>
    /// Warp sets no offset and keeps whatever Sprite.Start assigns. The acquire, lose, text and
    /// revive effects below set (0,0) explicitly.
    /// </summary>
    private Sprite CreateWarpFX() {
        Sprite sprite = new Sprite();
        sprite.Start(templateWarpFX, containerEffects);
        sprite.timeScaled = false;
        return sprite;
    }

    private Sprite CreateBullRushFX() {
        Sprite sprite = new Sprite();
        sprite.Start(templateBullRushFX, containerEffects);
        sprite.offset.x = -90;
        // Bull rush is shifted only along x, by -90.
        sprite.offset.y = 0;
        return sprite;
    }
    private Sprite CreateAcquireFX() {
        Sprite sprite = new Sprite();
        sprite.Start(templateAcquireFX, containerEffects);
        sprite.offset.x = 0;
        sprite.offset.y = 0;
        sprite.timeScaled = false;
        return sprite;
    }
    private Sprite CreateLoseFX() {
        Sprite sprite = new Sprite();
        sprite.Start(templateLoseFX, containerEffects);
        sprite.offset.x = 0;
        sprite.offset.y = 0;
        sprite.timeScaled = false;
        return sprite;
    }
    private Sprite CreateBullRushText() {
        Sprite sprite = new Sprite();
        sprite.Start(templateBullRushText, containerEffects);
        sprite.offset.x = 0;
        sprite.offset.y = 0;
        sprite.timeScaled = false;
        // WrapMode.Once is set only here and in the two revive factories; every other sprite keeps
        // Start's wrap mode.
        sprite.wrapMode = Sprite.WrapMode.Once;
        return sprite;
    }
    private Sprite CreateRevive() {
        Sprite sprite = new Sprite();
        sprite.Start(templateRevive, containerEffects);
        sprite.offset.x = 0;
        sprite.offset.y = 0;
        sprite.timeScaled = false;
        sprite.wrapMode = Sprite.WrapMode.Once;
        return sprite;
    }
    private Sprite CreateReviveExecute() {
        Sprite sprite = new Sprite();
        sprite.Start(templateRevive, containerEffects);
        sprite.offset.x = 0;
        sprite.offset.y = 0;
        sprite.timeScaled = false;
        sprite.wrapMode = Sprite.WrapMode.Once;
        return sprite;
    }
    
    private Sprite CreateSmartBomb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateBomb, containerEffects);
        sprite.offset.x = -110;
        sprite.offset.y = -110;
        // UnityEngine.Random.value lies in [0,1], so the angle falls between 0 and 360 degrees. It
        // is chosen once, when the pool creates the sprite.
        sprite.rotation = UnityEngine.Random.value * 360;
        // The smart bomb and the bird are the only factories that set timeScaled to true.
        sprite.timeScaled = true;
        return sprite;
    }
    
    /// <summary>
    /// CoinFest_fb and DoubleSoul_fb share the largest offset in this class, (-320,-550).
    /// </summary>
    private Sprite CreateCoinFest_fb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateCoinFest_fb, containerEffects);
        sprite.offset.x = -320;
        sprite.offset.y = -550;
        return sprite;
    }
    
    private Sprite CreateDoubleSoul_fb() {
        Sprite sprite = new Sprite();
        sprite.Start(templateDoubleSoul_fb, containerEffects);
        sprite.offset.x = -320;
        sprite.offset.y = -550;
        return sprite;
    }
    
    /// <summary>
    /// This is the release callback for every pool. The sprite is moved to GameUtil.OutOfThisWorld
    /// and given one Update(false) before Release, so its last update is made at that spot rather
    /// than where it was in use.
    /// </summary>
    private void ReleaseSprite(Sprite sprite) {
        // Only x and y are moved; z keeps its current value.
        sprite.position.x = GameUtil.OutOfThisWorld.x;
        sprite.position.y = GameUtil.OutOfThisWorld.y;
        sprite.Update(false);
        sprite.Release();
    }
}
