using UnityEngine;
using System.Collections;

public class PanelManager : MonoBehaviour
{
	/// <summary>
	/// Single scene-wide instance set in Awake; other panels reach the manager through this, so
	/// only one PanelManager may exist.
	/// </summary>
	public static PanelManager self;
	
	//main panel
	public GameObject mainPanel;
	
	//panels to control which mode and level to play
	public GameObject challengePanel;
	public GameObject levelEndPanel;
	public GameObject tutorialEndPanel;
	
	//score panel
	public GameObject scorePanel;
	
	//setting panel
	public GameObject settingPanel;
	
	//gameplay panels
	public GameObject runningPanel;
	public GameObject challengeRunningPanel;
	
	//fail panels
	public GameObject failPanel;
	public GameObject challengeFailPanel;
	
	//resurrect panel
	public GameObject resurrectPanel;
	
	//pause panel
	public GameObject pausePanel;
	
	//choose character and mode to play panel
	public GameObject choosePanel;
	
	//confirm exit panel
	public GameObject confirmExitPanel;
	
	//exit game panel
	public GameObject gameExitPanel;
	
	//gift panel
	public GameObject giftPanel;
	
	//article to share on sns
	public GameObject sharePanel;
	
	//some panels to show on awake
	public GameObject[] enableOnAwake;
	 
	void Awake()
	{
		self=this;
		// Keeps the screen awake during play, since a run has no touch input for long stretches.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		
		//hide all panels first
		for(int i=0;i<transform.childCount;i++)
		{
			// Every direct child panel starts hidden, so only the enableOnAwake list decides what
			// shows first.
			transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i=0;i<enableOnAwake.Length;i++)
		{
			enableOnAwake[i].SetActive(true);
		}
		
        // No interstitial on the very first app open; it shows only once AppOpenTime is above 1.
        if (Data.Self.AppOpenTime > 1)
        {
            Adunion4Unity.Instance.showInterstitialAd("gamestart");
        }
	}
	
	//if in challenge mode
	public void ShowChallengePanel()
	{
		Data.Self.IsLevelMode=true;
		mainPanel.SetActive(false);
		// Tutorial being false means it is not finished yet, so the challenge choice is skipped
		// and the tutorial level starts at once.
		if(!Data.Self.Tutorial)	
		{
			Player.self.attribute.ResetAttribute();
			MapManager.self.StartInitRoads();

		}
		else challengePanel.SetActive(true);

	}
	
	//play button clicked
	void ClickPlay()
	{
		// Level mode already set means this came from the challenge route, so the level picker
		// opens instead of a run.
		if(Data.Self.IsLevelMode)
		{
			choosePanel.SetActive(false);
			challengePanel.SetActive(true);
		}else
		{
			// Before the tutorial is done, an endless start is forced into level mode and the
			// roads start without StartRun or a running panel.
			if(!Data.Self.Tutorial)
			{
				Data.Self.IsLevelMode=true;
				choosePanel.SetActive(false);
				Player.self.attribute.ResetAttribute();
				MapManager.self.StartInitRoads();
				return;
			}
			Player.self.attribute.ResetAttribute();
			MapManager.self.StartInitRoads();
			smoothfollow.self.StartRun();
			ShowRunningPanel();
            choosePanel.SetActive(false);
		}
	}
	
	//show running panel
	public void  ShowRunningPanel()
	{
		if(Data.Self.IsLevelMode)
		{
			challengeRunningPanel.SetActive(true);
		}else
		{
			runningPanel.SetActive(true);
		}
	}
	
	public void  HideRunningPanel()
	{
	    runningPanel.SetActive(false);
		challengeRunningPanel.SetActive(false);
	}
	
	//start button clicked
	void ClickStart()
	{
		mainPanel.SetActive(false);
		Data.Self.IsLevelMode=false;

		// IsLevelMode must be cleared before ClickPlay, which branches on it.
		ClickPlay();
	}
	
	//challenge button clicked
	void ClickChallenge()
	{
		mainPanel.SetActive(false);
		choosePanel.SetActive(true);
		Data.Self.IsLevelMode=true;
	}
	
	//start challenge
	public void StartChallenge()
	{
		challengePanel.SetActive(false);
		Player.self.attribute.ResetAttribute();
		MapManager.self.StartInitRoads();
	}
	
	//challenge back  button clicked	
	void ChallengeBack()
	{
		challengePanel.SetActive(false);
		mainPanel.SetActive(true);
		
	}
	
	//choose back button clicked
	void ChooseBack()
	{
		choosePanel.SetActive(false);
		mainPanel.SetActive(true);
	}
	
	//score button clicked
	void ClickScore()
	{
		scorePanel.SetActive(true);
		mainPanel.SetActive(false);
	}
	
	//show gift panel
	public void ShowGift()
	{
		giftPanel.SetActive(true);
	}
	
	//hide gift panel
	public void HideGift()
	{
		giftPanel.SetActive(false);
	}
	
	//setting button clicked
	void ClickSetting()
	{		
		settingPanel.SetActive(true);
		mainPanel.SetActive(false);
	}
	
	//show fail panel
	public void ShowFail()
	{
		StartCoroutine(ExecuteShowFail());
	}
	
	/// <summary>
	/// The one-second delay lets the death play out before the panels swap.
	/// </summary>
	IEnumerator ExecuteShowFail()
	{
		yield return new WaitForSeconds(1);
				
		// Level mode goes to the revive screen rather than straight to the fail panel.
		if(Data.Self.IsLevelMode)
		{
			challengeRunningPanel.SetActive(false);
			resurrectPanel.SetActive(true);
		}else
		{
			runningPanel.SetActive(false);
			failPanel.SetActive(true);
		}
	}
	
	//show pause panel
	public void ShowPause()
		{
			// Pausing is only allowed mid-run; in any other state this does nothing.
			if(Player.self.gameState != GameState.normal)
			return;
			HideRunningPanel();
			pausePanel.SetActive(true);
		}
		
	//resume button clicked
	void ResumeGame()
		{
			pausePanel.SetActive(false);
			ShowRunningPanel();
			// Resume is sent by message to the active running panel; its countdown is what sets
			// timeScale back to 1.
			if(Data.Self.IsLevelMode)
			{
				challengeRunningPanel.SendMessage("Resume");
			}else
			{
				runningPanel.SendMessage("Resume");
			}
		}
		
	//character button clicked
	public void ShowCharacter()
	{
		mainPanel.SetActive(false);
		choosePanel.SetActive(true);
	}
	
	//character to main
	public void CharacterToMain()
	{
		Data.Self.CharacterIndex=ChoosePanel.currentCharacterIndex;
		
		choosePanel.SetActive(false);
		mainPanel.SetActive(true);
	}
	
	//show confirm exit panel
	public void ShowConfirmExit()
	{
		confirmExitPanel.SetActive(true);
	}
	
	//show game exit panel
	public void ShowGameExit()
	{
		gameExitPanel.SetActive(true);
	}	
	
	//some actions when finish a level
	public void OnLevelEnd()
	{
		StartCoroutine(ExecuteOnLevelEnd());	
	}
	
	/// <summary>
	/// Waits three seconds so the finish plays out before the end screen.
	/// </summary>
	IEnumerator ExecuteOnLevelEnd()
	{
		yield return new WaitForSeconds(3);
		
		challengeRunningPanel.SetActive(false);
		// Tutorial true means it was already completed, so this was a normal level; otherwise the
		// tutorial end panel shows.
		if(Data.Self.Tutorial)	{
			//finish level in challenge mode , just show end panel
			levelEndPanel.SetActive(true);

		} else {
			//finish tutorial
			tutorialEndPanel.SetActive(true);
		}
	}

    public void OnShareSuccess()
    {
        sharePanel.SetActive(true);

        TweenScale ts = sharePanel.GetComponent<TweenScale>();
        // Rewinding before Play makes the scale tween replay from the start each time the popup
        // opens.
        ts.ResetToBeginning();
        ts.Play(true);

    }

    public void SharePanelOver()
    {
        sharePanel.SetActive(false);
    }
	
	//--------------DEBUG----------
	
	[ContextMenu("delete all keys")]
	void DeleteKey()
	{
		Data.Self.clearData();
	}
	
	[ContextMenu("unlcok all levels")]
	void UnlockAllLevel()
	{
		// Unlocks level indexes 0 to 19.
		for(int i=0;i<20;i++)
		{
			Data.Self.SetLevelUnlocked(i);
		}
	}
	
	[ContextMenu("complete tutorial")]
	void CompleteTutorial()
	{
		Data.Self.Tutorial=true;
	}
}
