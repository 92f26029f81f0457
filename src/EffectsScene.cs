using UnityEngine;

/// <summary>
/// The small effects' scene: a scrolling texture, two renderers given one shared material, the shop
/// button's bobbing bubble, flickering label and turning glow, and a curve-driven swing.
/// </summary>
public class EffectsScene {
	public static void Load() {
		TextureOffseter offseter = new GameObject("TextureOffseter").AddComponent<TextureOffseter>();
		offseter.rend = Rend("Scroll", offseter.transform);
		offseter.speed = 0.5f;

		MaterialSharing sharing = new GameObject("MaterialSharing").AddComponent<MaterialSharing>();
		sharing.material = new Material(Shader.Find("Diffuse"));
		sharing.renderers = new Renderer[] { Rend("A", sharing.transform), Rend("B", sharing.transform) };

		ShopButtonEffect shop = new GameObject("ShopButton").AddComponent<ShopButtonEffect>();
		shop.shopBubble = new GameObject("ShopBubble").transform;
		shop.shopBubble.parent = shop.transform;
		shop.shopLabel = Rend("ShopLabel", shop.shopBubble);
		shop.shopEffect = new GameObject("ShopEffect").AddComponent<UISprite>();
		shop.shopEffect.transform.parent = shop.shopBubble;

		CurveRotation swing = new GameObject("CurveRotation").AddComponent<CurveRotation>();
		swing.amplitude = 10;
		swing.rotationCurve = new AnimationCurve(new Keyframe(0, -1), new Keyframe(1, 1));
	}

	static Renderer Rend(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		Renderer rend = go.AddComponent<MeshRenderer>();
		rend.sharedMaterial = new Material(Shader.Find("Diffuse"));
		return rend;
	}
}
