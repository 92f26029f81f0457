using UnityEngine;

/// <summary>
/// Scene holder of the dragon's head sprite; the dragon calls Init when it starts.
/// </summary>
public class SpritePoolDragons : MonoBehaviour
{
	public static SpritePoolDragons instance;
	public string spriteSet = "SpritesGame";
	public string headTemplate;
	public SpritePoolsPoolDragons pools;
	public string[] headAnims = { "idle01", "idle02", "idle03" };
	public string magnetAnim = "magnet";

	Sprite head;

	void Awake() {
		instance = this;
	}

	public void Init() {
		SpriteManager.GetInstance().Start(spriteSet);
		pools = new SpritePoolsPoolDragons();
		pools.Init(headTemplate);
	}

	/// <summary>
	/// The head sprite, begun.
	/// </summary>
	public Sprite GetHeadSprite() {
		head = pools.Get(pools.id_head);
		head.Begin();
		return head;
	}

	/// <summary>
	/// Plays a random head animation once, then another one, and so on.
	/// </summary>
	public void PlayRandomHeadAnim() {
		head.OnAnimationOnce = OnHeadAnimOnce;
		head.SetAnimation(headAnims[Random.Range(0, headAnims.Length)], Sprite.WrapMode.Once);
	}

	void OnHeadAnimOnce(AnimationRange range) {
		PlayRandomHeadAnim();
	}

	public void PlayMagnetAnim() {
		head.OnAnimationOnce = null;
		head.SetAnimation(magnetAnim, Sprite.WrapMode.Loop);
	}

	public void SetColor(Color color) {
		head.color = color;
	}

	void LateUpdate() {
		pools.Update();
	}

	void OnDestroy() {
		pools.Restart();
	}
}
