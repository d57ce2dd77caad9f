/*
 * Fills the statistics screen from saved data each time it is enabled, so every visit shows
 * current values. Back hides the panel and reactivates the main panel held by PanelManager.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour {

	public UILabel maxScoreLabel, maxCoinLabel, maxDistanceLabel, totalCoinLabel, totalDistanceLabel, totalPlayTime, completeMissionCountLabel, totalResurrectCountLabel,totalTreasureCountLabel;//total Coin, 
	public UILabel moneyLabel,treasureLabel;

	void OnEnable()
	{
		maxScoreLabel.text=""+Data.Self.MaxScore;
		maxCoinLabel.text=""+Data.Self.MaxCoin;
		maxDistanceLabel.text=""+Data.Self.MaxDistance;
		totalCoinLabel.text=""+Data.Self.TotalCoin;
		totalDistanceLabel.text=""+Data.Self.TotalDistance;
		totalPlayTime.text=""+Data.Self.PlayTime;
		
		moneyLabel.text=""+Data.Self.Coin;
		treasureLabel.text=""+Data.Self.Treasure;
		
		// Counts the levels that have at least one star. For example, stars 3, 0, 1 give a count
		// of 2.
		int completeCount = 0;
		for (int i = 0; i < GameManager.self.levelNames.Length; i++) 
		{
			if(Data.Self.GetLevelStar(i)>0)
			{
				completeCount++;
			}
		}
		completeMissionCountLabel.text=""+completeCount;
		totalTreasureCountLabel.text=""+Data.Self.TotalTreasure;
		totalResurrectCountLabel.text=""+Data.Self.TotalResurrect;
	}
	
	void OnDisable()
	{
	}
	
	void Back()
	{
		gameObject.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
	}
}
