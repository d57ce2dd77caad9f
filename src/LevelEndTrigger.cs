/*
 * Ends the level when the player enters. It scores stars, switches panels and sounds, then saves
 * the result: a star count is stored only if it beats the saved one, the next level is unlocked,
 * and treasure and resurrect totals are added.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelEndTrigger : MonoBehaviour {
	public GameObject treasureDiamond;
	public GameObject completeDiamond;

	void Awake() {
		treasureDiamond.SetActive(false);
		completeDiamond.SetActive(false);
	}

	void OnTriggerEnter()
	{
		Player.self.gameState = GameState.levelEnd;
		LevelController.self.levelStar = CalculateStar();
		PanelManager.self.OnLevelEnd();
		AudioPlayer.self.Cheer();
		AudioPlayer.self.LevelEnd();

		if(Data.Self.GetLevelStar(Data.Self.CurrentLevel) < LevelController.self.levelStar) {
			Data.Self.SetLevelStar(Data.Self.CurrentLevel, LevelController.self.levelStar);
		}
		Data.Self.SetLevelUnlocked(Data.Self.CurrentLevel + 1);
		Data.Self.Treasure += LevelController.self.treasureCount;
		Data.Self.TotalTreasure += LevelController.self.treasureCount;
		Data.Self.TotalResurrect += Player.self.attribute.resurrectConsumed;
		// Ten or more treasures in one run marks this level's treasure as collected.
		if(LevelController.self.treasureCount >= 10) {
			Data.Self.SetTreasureCollected(Data.Self.CurrentLevel);
		}
		UnlockAchievement();
		Dictionary<string, string> _param = new Dictionary<string, string>();
		_param.Add("mission number", "" + (Data.Self.CurrentLevel + 1));
		_param.Add("treasure collected", "" + LevelController.self.treasureCount);
		_param.Add("resurrect times", "" + Player.self.attribute.resurrectConsumed);
	}

	/// <summary>
	/// Returns tier i+1 for the first i whose treasure ceiling is not exceeded or whose resurrect
	/// limit is reached. For example, ceilings {2,4,6,8,10} with 5 treasures and no limit reached
	/// fail tiers 1 and 2 and give 3 stars. Both arrays need at least five entries.
	/// </summary>
	private int CalculateStar() {
		for(int i=0; i<5; i++) {
			if(LevelController.self.treasureCount <= GameManager.self.levelStarTreasures[i] ||
			   Player.self.attribute.resurrectConsumed >= GameManager.self.levelStarResurrects[i]) {
				return i + 1;
			}
		}
		return 5;
	}

	private void UnlockAchievement() {
	}
}
