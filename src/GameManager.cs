/*
 * Holds the character and level tables and drives level loading. InitCharacter activates only the
 * selected character. LevelPlay loads the current level scene additively behind the loading panel,
 * and LevelController registers the loaded level through SetCurrentLevel so LevelClear can destroy
 * it before the next load.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	public static GameManager self;
	public GameObject[] characters;
	public string[] levelNames;
	private GameObject currentLevel;
	public int[] levelStarTreasures;
	public int[] levelStarResurrects;

	// Use this for initialization
	void Awake () {
		self = this;
	}

	void Start() {
		InitCharacter();
	}

	public void InitCharacter() {
		int _character = Data.Self.CharacterIndex;
		for(int i=0; i<characters.Length; i++) {
			characters[i].SetActive(i == _character);
		}
	}

	public void LevelClear() {
		if(currentLevel != null)
			Destroy(currentLevel);
	}

	public void LevelPlay() {

		StartCoroutine(ExecuteLoadLevel());
	}

	IEnumerator ExecuteLoadLevel() {
		LoadingPanel.self.ShowLoading();
		string levelName = levelNames[Data.Self.CurrentLevel];
		// When Data.Self.Tutorial is false, the tutorial scene replaces the selected level.
		if(!Data.Self.Tutorial) {
			levelName = "level Tutorial";
		}
		AsyncOperation async = Application.LoadLevelAdditiveAsync(levelName);
		yield return async;
		LoadingPanel.self.Dismiss();
		PanelManager.self.ShowRunningPanel();
		smoothfollow.self.StartRun();
	}

	public void SetCurrentLevel(GameObject level) {
		currentLevel = level;
	}
}
