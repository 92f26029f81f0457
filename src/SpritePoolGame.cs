using UnityEngine;

/// <summary>
/// Scene holder of the game's sprite pools: starts the game's sprite set, draws the pools every frame.
/// </summary>
public class SpritePoolGame : MonoBehaviour
{
	public static SpritePoolGame instance;
	public string spriteSet = "SpritesGame";
	public SpritePoolsPoolGame pools;

	void Awake() {
		instance = this;
		SpriteManager.GetInstance().Start(spriteSet);
		pools = new SpritePoolsPoolGame();
		pools.Init();
	}

	void LateUpdate() {
		pools.Update();
	}

	void OnDestroy() {
		pools.Restart();
	}
}
