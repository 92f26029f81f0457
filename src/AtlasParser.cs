using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads Frames{Frame{id="" x="" y="" w="" h="" pivotX="" pivotY=""}} (pixels, y from the top of the
/// texture, pivot from the frame's bottom left) into frames with UVs from the texture's size.
/// </summary>
public class AtlasParser : Parser {
	public List<Atlas.Frame> frames = new List<Atlas.Frame>();
	float texWidth, texHeight;

	public AtlasParser(Texture texture){
		texWidth = texture.width;
		texHeight = texture.height;
	}

	protected override void CallOnNode(ref string name, List<ParserValue> pairs){
		if(name != "Frames/Frame") return;
		float x = 0, y = 0, w = 0, h = 0;
		Atlas.Frame f = new Atlas.Frame();
		foreach(ParserValue pair in pairs){
			if(pair.key == "id"){
				f.id = pair.value;
				continue;
			}
			float v;
			if(!float.TryParse(pair.value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) continue;
			switch(pair.key){
				case "x": x = v; break;
				case "y": y = v; break;
				case "w": w = v; break;
				case "h": h = v; break;
				case "pivotX": f.pivotU = v; break;
				case "pivotY": f.pivotV = v; break;
			}
		}
		f.width = w;
		f.height = h;
		f.startU = x / texWidth;
		f.endU = (x + w) / texWidth;
		f.startV = 1f - (y + h) / texHeight;
		f.endV = 1f - y / texHeight;
		frames.Add(f);
	}
}
