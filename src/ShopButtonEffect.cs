/*
 * Animates a shop button each frame: the bubble bobs on y as a sine of elapsed seconds scaled by
 * radius, the label's material flickers, and the effect sprite spins with a random alpha.
 */
using UnityEngine;

public class ShopButtonEffect : MonoBehaviour {

    public Transform shopBubble;
    public Renderer shopLabel;
    public UISprite shopEffect;
    public float radius = 15.0f;

    float time = 0.0f;
    float sin = 0.0f;
    Vector3 position;
    Color color = Color.white;
    Color colorEffect = Color.white;

	// Use this for initialization
	void Start()
	{
        position = shopBubble.localPosition;

        color = shopLabel.material.color;
	}

	// Update is called once per frame
	void Update()
	{
        time += Time.deltaTime;
        sin = Mathf.Sin(time) * radius;

        position.y = sin;

        shopBubble.localPosition = position;

        // One random value from 0.3 to 1 sets both the alpha and the grey level, so the label dims
        // and fades together.
        color.a = Random.Range(0.3f, 1);

        color.r = color.a;
        color.g = color.a;
        color.b = color.a;

        shopLabel.material.color = color;

        shopEffect.transform.Rotate(0, 0, Time.deltaTime * 20.0f);

        colorEffect.a = Random.Range(0.3f, 1);
        shopEffect.color = colorEffect;
	}
}
