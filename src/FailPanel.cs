/*
 * Game-over screen: on enable it fills the score, distance and crystal labels from the player's
 * attributes, offers resurrection only while lives remain, and shows an interstitial ad. Its
 * buttons restart into character selection, return to the main panel, or spend one life to revive.
 */
using UnityEngine;

public class FailPanel : MonoBehaviour
{
	public UILabel scoreLabel;
	public UILabel distanceLabel;
	public UILabel crystalLabel;
	
	public GameObject resurrectButton;
	
	private int preMessageIndex = 0;

	void OnEnable()
	{
		crystalLabel.text = string.Empty + Player.self.attribute.CurCoin;
		distanceLabel.text = string.Empty + (int)Player.self.attribute.CurDistance;
		scoreLabel.text = string.Empty + (int)Player.self.attribute.CurScore;
		
		resurrectButton.SetActive(Data.Self.Life > 0);
		
		Adunion4Unity.Instance.showInterstitialAd("gamegift");
	}
	
	void ClickRestart()
	{	
		Player.self.Restart();
		PanelManager.self.failPanel.SetActive(false);
		PanelManager.self.choosePanel.SetActive(true);
	}
	
	void ReturnToMain()
	{	
		// Missions are checked before Restart runs.
		Player.self.checkMission();
		Player.self.Restart();
		gameObject.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
		// Road pieces are recycled on this path only, not in ClickRestart.
		MapManager.self.RecycleRoads();
	}
	
	public void Revive()
	{
		// This check repeats the button's condition, so a revive with no lives left does nothing.
		if (Data.Self.Life < 1) return;
		
		Data.Self.Life--;

		gameObject.SetActive(false);
		PanelManager.self.runningPanel.SetActive(true);
		Player.self.Revive();
	}

	private void AndroidShare()
	{
	}

    private void completionHandler(string error, object result)
    {
    }
	
	string ShareMessage()
	{
		// Picks again until the index differs from the last one. Because preMessageIndex starts at
		// 0, the first call never returns message 0.
		int index = preMessageIndex;
		while (index == preMessageIndex)
		{
			// Random.Range with int arguments excludes 7, giving 0 to 6. Index 6 has no case and
			// falls through to the score message below.
			index = Random.Range(0, 7);
		}
		preMessageIndex = index;
		
		switch (index)
		{
		case 0:
			return "Tinybee Dash : Life is an attitude, no one can stop me from my treasure, I am nearer.";
		case 1:
			return "Tinybee Dash : Once upon a time, a incredible treasure come to me, but I let it go. If I have a chance again, I will catch it.";
		case 2:
			return "Tinybee Dash : The worst thing in world is playing a game alone.";
		case 3:
			return "Tinybee Dash : An hour game a day gain positive energy in life.";
		case 4:
			return "Tinybee Dash : Friendship doubles your joys, and divides your sorrows.";
		case 5:
			return "Tinybee Dash : Life doesn't have to be perfect, but to be wonderful";
		}
		
		return "Tinybee Dash : " + (int)Player.self.attribute.CurScore + "? Oh, no, I would run better. But I have no enough revive props." ;
	}
}
