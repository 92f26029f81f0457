/*
 * Sets one material as the shared material of each listed renderer, once, at Start.
 */
using UnityEngine;

public class MaterialSharing : MonoBehaviour
{
	public Material material;

	public Renderer[] renderers;

	private void Start()
	{
		for (int i = 0; i < this.renderers.Length; i++)
		{
			this.renderers[i].sharedMaterial = this.material;
		}
	}

	private void Update()
	{
	}
}
