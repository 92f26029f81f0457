/*
 * Builds SpriteTemplate objects from the base Parser's node callbacks. An Atlas node makes an
 * atlas with a blank texture of its size, a Template node closes the open template and starts the
 * next, and Definition, Frame and Label nodes fill the open one. Definitions and frames collect in
 * shared lists until Finish moves them into the template. Finish must therefore also run once
 * after the last node, or the final template keeps null arrays.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AW.Graphics
{
	/// <summary>
	/// Reads a sprite set: Sprites{Atlas{id width height} Template{id atlas} Definition{x y w h ox oy}
	/// Frame{t="index,tx,ty,rot,sx,sy,alpha;..." n="repeat"} Label{id start end} ...}. Definitions, frames
	/// and labels belong to the Template before them; x, y, w, h are px in the atlas (y down).
	/// </summary>
	public class SpriteTemplateParser : Parser
	{
		public List<SpriteTemplate> templates = new List<SpriteTemplate>();

		Dictionary<string, SpriteAtlas> atlases = new Dictionary<string, SpriteAtlas>();
		SpriteTemplate template;
		List<SpriteTemplate.Definition> definitions = new List<SpriteTemplate.Definition>();
		List<SpriteTemplate.Frame> frames = new List<SpriteTemplate.Frame>();

		protected override void CallOnNode(ref string name, List<ParserValue> pairs) {
			if(name == "Sprites/Atlas") {
				SpriteAtlas atlas = new SpriteAtlas();
				atlas.id = Get("id", pairs);
				atlas.width = int.Parse(Get("width", pairs));
				atlas.height = int.Parse(Get("height", pairs));
				atlas.spriteMaterial = new Material(Shader.Find("RalviRel/Unlit/Alpha/TwoSidedColored"));
				atlas.spriteMaterial.mainTexture = new Texture2D(atlas.width, atlas.height);
				atlases[atlas.id] = atlas;
			}
			else if(name == "Sprites/Template") {
				Finish();
				template = new SpriteTemplate();
				template.id = Get("id", pairs);
				// The atlas must come earlier in the input; an unknown id throws
				// KeyNotFoundException.
				template.atlas = atlases[Get("atlas", pairs)];
				templates.Add(template);
			}
			else if(name == "Sprites/Definition") {
				SpriteTemplate.Definition d = new SpriteTemplate.Definition();
				float x = Float("x", pairs), y = Float("y", pairs);
				d.w = Float("w", pairs);
				d.h = Float("h", pairs);
				d.ox = Float("ox", pairs);
				d.oy = Float("oy", pairs);
				// V is flipped from pixel y: in a 256×256 atlas, x 32, y 0, w 64, h 16 give U
				// 0.125 to 0.375 and V 0.9375 to 1.
				d.startU = x / template.atlas.width;
				d.endU = (x + d.w) / template.atlas.width;
				d.endV = 1 - y / template.atlas.height;
				d.startV = 1 - (y + d.h) / template.atlas.height;
				definitions.Add(d);
			}
			else if(name == "Sprites/Frame") {
				// Every entry needs seven comma-separated fields, or the indexing below throws.
				string[] parts = Get("t", pairs).Split(';');
				SpriteTemplate.Frame f = new SpriteTemplate.Frame();
				f.transformCount = parts.Length;
				f.transforms = new SpriteTemplate.Transform[parts.Length];
				for(int i = 0; i < parts.Length; i++) {
					string[] v = parts[i].Split(',');
					SpriteTemplate.Transform t = new SpriteTemplate.Transform();
					t.index = int.Parse(v[0]);
					t.tx = Parse(v[1]);
					t.ty = Parse(v[2]);
					t.rot = Parse(v[3]);
					t.sx = Parse(v[4]);
					t.sy = Parse(v[5]);
					t.alpha = Parse(v[6]);
					f.transforms[i] = t;
				}
				string n = Get("n", pairs);
				// A missing n means 1; the same Frame object is added each time, and n of 0 adds
				// none.
				for(int i = n == null ? 1 : int.Parse(n); i > 0; i--) {
					frames.Add(f);
				}
				template.maxDefinitionsOnFrame = Mathf.Max(template.maxDefinitionsOnFrame, parts.Length);
			}
			else if(name == "Sprites/Label") {
				AnimationRange range = new AnimationRange();
				range.label = Get("id", pairs);
				range.start = int.Parse(Get("start", pairs));
				range.end = int.Parse(Get("end", pairs));
				template.labels.Add(range);
			}
		}

		/// <summary>
		/// Completes the last template read; call after Start.
		/// </summary>
		public void Finish() {
			if(template == null) {
				return;
			}
			template.definitions = definitions.ToArray();
			template.frames = frames.ToArray();
			template.frameCount = frames.Count;
			definitions.Clear();
			frames.Clear();
			template = null;
		}

		static string Get(string key, List<ParserValue> pairs) {
			foreach(ParserValue pair in pairs) {
				if(pair.key == key) {
					return pair.value;
				}
			}
			// A missing key yields null, which int.Parse and float.Parse reject with an exception;
			// only n is read as optional.
			return null;
		}

		static float Float(string key, List<ParserValue> pairs) {
			return Parse(Get(key, pairs));
		}

		static float Parse(string s) {
			// InvariantCulture keeps '.' as the decimal point on any device locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}
	}
}
