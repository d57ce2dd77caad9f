/*
 * Per-level state shared through the static self: Awake resets the counters, registers the level
 * and reshuffles the treasure sounds.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	public static LevelController self;
	public float startPlayTime;
	//chests
	public int treasureCount;
	public GameObject[] treasures;

	//TreasureComboSkill
	public int combo;
	int lastIndex;

	public int levelStar;

	// Use this for initialization
	void Awake () {
		self = this;
		treasureCount = 0;
		lastIndex = -1;
		combo = -1;
		levelStar = 1;
		GameManager.self.SetCurrentLevel(gameObject);
		AudioPlayer.self.ResetTreasureEffect();
	}

	void OnEnable () {
		Player.self.playTime = startPlayTime;
	}

	void OnLevelWasLoaded(int level) {
	}

	/// <summary>
	/// Combo grows only when treasures are taken in array order. From the start (lastIndex -1,
	/// combo -1), taking treasures[0] and then [1] returns 0 and then 1, while skipping ahead to
	/// [3] resets combo to 0 and moves lastIndex to 3.
	/// </summary>
	public int GetCombo(GameObject go)
	{
		if(go == treasures[lastIndex+1]) {
			combo ++;
			lastIndex ++;
		} else {
			combo = 0;
			for(int i=lastIndex+2; i<treasures.Length; i++) {
				if(go == treasures[i]) {
					lastIndex = i;
					break;
				}
			}
		}
		return combo;
	}

}
