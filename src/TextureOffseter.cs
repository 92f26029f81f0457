using System;
using UnityEngine;

public class TextureOffseter : MonoBehaviour
{
	public Renderer rend;

	public Vector2 direction = Vector2.up;

	public float speed;

	private Material mat;

	private void Start()
	{
		// With no renderer the component turns off and removes itself, so Update never reads a null
		// material (Destroy only takes effect at the end of the frame).
		if (this.rend == null)
		{
			this.enabled = false;
			UnityEngine.Object.Destroy(this);
			return;
		}
		// Reading .material gives this renderer its own copy, so scrolling the offset does not
		// move other objects using the same material.
		this.mat = this.rend.material;
	}

	private void Update()
	{
		this.mat.mainTextureOffset += this.direction * this.speed * Time.deltaTime;
	}
}
