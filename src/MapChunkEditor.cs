/*
 * Builds a preview hole map for designing chunks. The editor steps become a HoleMapStepPattern,
 * and a map prefab is instantiated. The scene's HoleMap and DynamicMap are then linked and
 * initialised with a point count derived from the steps. The map is advanced pointsSet - 1 steps
 * and its transforms are reset to the origin. ClearMap first destroys every MapPre object in the
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapChunkEditor : MonoBehaviour {
	public List<CustomChunkDefinition> chunks;

	public Transform mapPrefab;
	
	[HideInInspector]
	public Transform map;

	[HideInInspector]
	public HoleMap holeMap;
	[HideInInspector]
	public DynamicMap dynamicMap;

	int pointsSet;
	
	[HideInInspector]
	public List<EditorMapStep> steps = new List<EditorMapStep> ();
	[HideInInspector]
	public int intermediateSteps = 1;
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	void GetDependencies() {
		if (holeMap == null) {
			holeMap = FindObjectOfType(typeof(HoleMap)) as HoleMap;
			if (holeMap == null) {
				Debug.LogError("HoleMap not found");
			}
		}
		if (dynamicMap == null) {
			dynamicMap = FindObjectOfType(typeof(DynamicMap)) as DynamicMap;
			if (dynamicMap == null) {
				Debug.LogError("DynamicMap not found");
			}
		}
		
		dynamicMap.Map = holeMap;
		holeMap.DMap = dynamicMap;
		
		holeMap.calibrateMode = false;
	}
	
	public void Generate() {
		ClearMap ();
		map = Instantiate (mapPrefab) as Transform;
		GetDependencies ();
		
		holeMap.ExecuterMapPattern(GenPattern ());
		holeMap.intermediateSteps = intermediateSteps;
		// CalcPoints reads holeMap.intermediateSteps, so it must follow the assignment above it.
		CalcPoints ();
		holeMap.points = pointsSet;
		holeMap.Init ();
		dynamicMap.Init ();
		holeMap.ActualizeNoTime (0f);
		dynamicMap.Actualize ();
		
		CorrectMap ();
	}
	
	MapPre[] GetMap() {
		return FindObjectsOfType (typeof(MapPre)) as MapPre[];
	}
	
	public void ClearMap () {
		foreach (MapPre mapPre in GetMap ()) {
			DestroyImmediate(mapPre.gameObject);
		}
	}
	
	public void CorrectMap () {
		// Advancing pointsSet - 1 steps scrolls the freshly built map through its full height
		// before the positions are reset.
		for(int i = 0; i < pointsSet - 1; i++) {
			AdvanceStep();
		}
		
		ResetPositions ();
	}

	public void ResetPositions () {
		holeMap.transform.position = Vector3.zero;
		dynamicMap.transform.position = Vector3.zero;
		
		for (int i = 0; i < holeMap.columns.Length; i++) {
			holeMap.columns[i].Update(0f);
		}
	}

	public void AdvanceStep() {
		if (map == null) {
			Debug.LogWarning("no map attached, re-generate the map please...");
		} else {
			holeMap.ActualizeNoTime (HoleMap.step);
			
			dynamicMap.Actualize ();
		}
	}

	void CalcPoints() {
		pointsSet = 0;
		for (int i = 0; i < steps.Count; i++) {
			pointsSet += steps[i].steps + holeMap.intermediateSteps;
		}
		
		// Each step adds its steps plus the intermediate count, and then 2 more plus one
		// intermediate count are added; steps of 10 and 5 with 1 intermediate give 11 + 6 + 3 =
		// 20.
		pointsSet += 2 + holeMap.intermediateSteps;
	}

	public HoleMapStepPattern GenPattern() {
		HoleMapStepPattern p = new HoleMapStepPattern ();
		p.intermediateSteps = intermediateSteps;
		p.steps = new List<HoleMapStep> ();
		
		for (int i = 0; i < steps.Count; i++) {
			HoleMapStep step = new HoleMapStep ();
			step.paths = new int[steps [i].paths.Length];
			step.widths = new float[steps [i].widths.Length];
			
			// Null source widths leave interWidths untouched, an empty array becomes null, and
			// otherwise the values are copied.
			if (steps[i].interWidths != null) {
				if (steps[i].interWidths.Length > 0) {
					step.interWidths = new float[steps[i].interWidths.Length];
					for (int k = 0; k < step.interWidths.Length; k++) {
						step.interWidths[k] = steps[i].interWidths[k];
					}
				} else {
					step.interWidths = null;
				}
			}
			
			// Paths and widths are both copied by the paths length, so widths must be at least as
			// long.
			for (int j = 0; j < step.paths.Length; j++) {
				step.paths [j] = steps [i].paths [j];
				step.widths [j] = steps [i].widths [j];
			}
			step.cant = steps [i].paths.Length;
			step.steps = steps [i].steps;
			
			p.steps.Add (step);
		}
		
		return(p);
	}
}
