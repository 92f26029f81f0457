using System.Collections.Generic;

/// <summary>
/// A designed run of hole map steps; intermediateSteps points blend each step into the next.
/// </summary>
public class HoleMapStepPattern {
	public int intermediateSteps = 1;
	public List<HoleMapStep> steps = new List<HoleMapStep>();
}
