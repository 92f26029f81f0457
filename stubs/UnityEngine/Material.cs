// Stand-in for the Unity engine (Unity 4 API as the game calls it): Material, kept as plain data.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public Color color = Color.white;
		public int renderQueue = 2000;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			color = source.color;
			renderQueue = source.renderQueue;
			properties = new Dictionary<string, object>(source.properties);
		}
		public Material(string contents) { }

		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : (properties.ContainsKey(propertyName) ? (Color)properties[propertyName] : Color.clear); }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return properties.ContainsKey(propertyName) ? (float)properties[propertyName] : 0f; }
		public void SetTexture(string propertyName, Texture value) { if (propertyName == "_MainTex") mainTexture = value; else properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return propertyName == "_MainTex" ? mainTexture : (properties.ContainsKey(propertyName) ? (Texture)properties[propertyName] : null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex" || properties.ContainsKey(propertyName); }
	}
}
