using UnityEngine;

/// <summary>
/// Frames of a texture atlas: UV rectangles plus size and pivot in pixels.
/// </summary>
public class Atlas {
	public Frame[] frames;
	public int frameCount;

	public class Frame {
		public string id;
		public float startU, endU, startV, endV;
		public float width, height;
		public float pivotU, pivotV;
	}

	public void SetFrames(Frame[] frames){
		this.frames = frames;
		frameCount = frames.Length;
	}
}
