using UnityEngine;

public class ResurrectPanel : MonoBehaviour {

		
	public UILabel resurrectCoinLabel;//how many coins to cost on resurrect
	public GameObject buyButton;//button to buy coins
	public GameObject againButton;//button to restart the game
	public string buyItemName;//identify the item when buying it
    public GameObject sharePanel;

	void OnEnable()
	{
		againButton.SetActive(true);
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		// Refreshed every frame so bought or spent lives show at once.
		resurrectCoinLabel.text="x"+Data.Self.Life;
	}
	
	//resurrect
	public void Revive()
	{
		// With no lives left the revive does nothing and the panel stays open.
		if(Data.Self.Life<1)	return;
		Data.Self.Life--;
		
		if(Data.Self.IsLevelMode)
		{
			PanelManager.self.challengeRunningPanel.SetActive(true);
		}else
		{
			PanelManager.self.runningPanel.SetActive(true);
		}
		Player .self.Revive();
		gameObject.SetActive(false);
	}
	
	//buy coins to resurrect
	public void Buy()
	{
		Store.Purchase(buyItemName, gameObject);
	}


	
	void OnBuySuccess(string msg)
	{
		// Each purchase adds two lives.
		Data.Self.Life += 2;
	}
	
	//return to main panel is level failed
	public void ReturnToMain()
	{
		gameObject.SetActive(false);
		Data.Self.TotalResurrect+=Player.self.attribute.resurrectConsumed;
		// In level mode this returns to the main menu and clears the map; endless mode only shows
		// the fail panel and leaves the run state as is.
		if(Data.Self.IsLevelMode)
		{
			//record our achievement's progress
			Data.Self.TotalTreasure+=LevelController.self.treasureCount;
		}else
		{
		    	
			PanelManager.self.failPanel.SetActive(true);
			return;
		}
		
		Player.self.Restart();
		PanelManager.self.mainPanel.SetActive(true);
	
		MapManager .self.RecycleRoads();
	}
	
	//restart
	public void Restart()
	{
		gameObject.SetActive(false);
		// Revives used this run go into the lifetime total before Restart runs.
		Data.Self.TotalResurrect+=Player.self.attribute.resurrectConsumed;
		if(Data.Self.IsLevelMode)
		{
			//record our achievement's progress
			Data.Self.TotalTreasure+=LevelController.self.treasureCount;

		}
		

		// The old roads are recycled before new ones are built, then the camera run and HUD start
		// again.
		Player.self.Restart();
		MapManager .self.RecycleRoads();
		Player.self.attribute.ResetAttribute();
		MapManager.self.StartInitRoads();
		smoothfollow.self.StartRun();
		PanelManager.self.ShowRunningPanel();
	}
	
	public void OnShare()
	{
        GameObject obj = (GameObject)Instantiate(sharePanel);
        // The copy sits beside this panel so it is not hidden along with it.
        obj.transform.parent = transform.parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

	}
	

}
