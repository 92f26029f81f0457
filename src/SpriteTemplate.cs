/*
 * Holds one parsed animation: each transform in a frame names a part by its index into
 * definitions. A label lookup returns the first range with that label, or null when none matches.
 */
using System.Collections.Generic;
using AW.Graphics;

/// <summary>
/// A multi-part animation: part definitions (atlas rectangles), frames placing parts, and labelled ranges.
/// </summary>
public class SpriteTemplate
{
	public class Definition
	{
		public float ox, oy, w, h;
		public float startU, endU, startV, endV;
	}

	public class Transform
	{
		public int index;
		public float tx, ty, rot, sx, sy, alpha;
	}

	public class Frame
	{
		public int transformCount;
		public Transform[] transforms;
	}

	public string id;
	public SpriteAtlas atlas;
	public Definition[] definitions;
	public Frame[] frames;
	public int frameCount;
	/// <summary>
	/// The largest number of transforms on any one frame.
	/// </summary>
	public int maxDefinitionsOnFrame;
	public List<AnimationRange> labels = new List<AnimationRange>();

	public AnimationRange GetAnimationRangeFromLabel(string label) {
		foreach(AnimationRange range in labels) {
			if(range.label == label) {
				return range;
			}
		}
		return null;
	}
}
