using UnityEngine;

/// <summary>
/// The run's scene: LoadMap creates it anew from its prefab, built for the picked dragon and level (removing a previous one)
/// (every run object registers itself again in its Awake), DisableScene switches it off behind the score screen and Reset removes it.
/// </summary>
public class GameScene : MonoBehaviour {

	public static GameScene instance;

	public Menu menu;
	public GameObject scenePrefab;

	[HideInInspector]
	public string selectedDragonId;
	[HideInInspector]
	public string selectedLevelId;

	public OnAction OnLoadComplete;

	private GameObject scene;

	void Awake() {
		instance = this;
	}

	public void LoadMap(int map) {
		Reset();
		Score s = Score.instance;
		s.score = s.gameStars = s.goalsStars = 0;
		s.distance = 0;
		Destroy(scenePrefab);
		scenePrefab = RunPrefab.Build(selectedDragonId, selectedLevelId);
		scene = (GameObject)Instantiate(scenePrefab);
		scene.SetActive(true);
		if(OnLoadComplete != null) {
			OnLoadComplete();
		}
	}

	public void Reset() {
		if(scene != null) {
			Destroy(scene);
			scene = null;
		}
	}

	public void DisableScene() {
		if(scene != null) {
			scene.SetActive(false);
		}
	}
}
