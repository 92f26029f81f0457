using UnityEngine;

/// <summary>
/// Scene holder of the menu's sprite pools (splash and title).
/// </summary>
public class SpritePoolMenu : MonoBehaviour
{
	public static SpritePoolMenu instance;
	public string spriteSet = "SpritesMenu";
	public SpritePoolsPoolMenu pools;

	void Awake() {
		instance = this;
		SpriteManager.GetInstance().Start(spriteSet);
		pools = new SpritePoolsPoolMenu();
		pools.Init();
	}

	void LateUpdate() {
		pools.Update();
	}
}
