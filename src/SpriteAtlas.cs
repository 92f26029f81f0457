using UnityEngine;

namespace AW.Graphics
{
	/// <summary>
	/// The atlas a sprite template draws from: its material (with the atlas texture) and the texture size in px.
	/// </summary>
	public class SpriteAtlas
	{
		public string id;
		public Material spriteMaterial;
		public int width;
		public int height;
	}
}
