/*
 * Runs the menu's two sprite pools, splash and title. Init fetches both templates, starts one mesh
 * container with the splash atlas material on the Background layer, and registers a pool for each.
 * Update steps entries below each pool's current index, then the container.
 */
using UnityEngine;

public class SpritePoolsPoolMenu : GenericIndexedPoolsPool<Sprite> {

    private MeshContainer container;
    public int id_Splash;
    public SpriteTemplate templateIdSplash;
    public int id_Title;
    public SpriteTemplate templateTitle;
    
    public void Init() {
        templateIdSplash = SpriteManager.instance.GetTemplate("splash");
        templateTitle = SpriteManager.instance.GetTemplate("titleAnim");
        container = new MeshContainer();
        container.Start(templateIdSplash.atlas.spriteMaterial, 70);
        // NameToLayer returns -1 when the project has no layer named Background.
        container.go.layer = LayerMask.NameToLayer("Background");
        
        id_Splash = CreatePool(1, "splash", CreateSplash, ReleaseSprite);
        id_Title = CreatePool(1, "title", CreateTitle, ReleaseSprite);
    }
    
    public void Update() {
        for(int n=0; n<pools.Count; n++) {
            for(int i = 0; i < pools[n].current; i++) {
                pools[n].poolItems[i].Update(false);
            }    
        }
        
        // Because of this check, an Update call before Init skips the container instead of failing
        // on it.
        if (container != null) {
            container.Update();    
        }
    }

    private Sprite CreateSplash() {
        Sprite sprite = new Sprite();
        sprite.Start(templateIdSplash, container);
        // Both menu sprites turn time scaling off.
        sprite.timeScaled = false;
        return sprite;
    }
    
    private Sprite CreateTitle() {
        Sprite sprite = new Sprite();
        sprite.Start(templateTitle, container);
        sprite.timeScaled = false;
        return sprite;
    }
        
    private void ReleaseSprite(Sprite sprite) {
        sprite.position.x = GameUtil.OutOfThisWorld.x;
        sprite.position.y = GameUtil.OutOfThisWorld.y;
        sprite.Update(false);
        sprite.Release();
    }
}
