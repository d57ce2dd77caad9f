/*
 * Level results screen: on enable it shows the treasure count and sets which buttons appear. A
 * coroutine then plays one star animation per earned star, shows the all-complete panel once every
 * level has a star, and shows an interstitial ad. The buttons restart the level, advance to the
 * next one or return to the main panel.
 */
using UnityEngine;
using System.Collections;

public class LevelEndPanel : MonoBehaviour
{
	public UILabel treasureLabel;
	public GameObject restartButton;
	public GameObject nextButton;
	public GameObject shareButton;

	public UIPlayTween[] starAnis;
	
	public GameObject completePanel;
	public GameObject sharePanel;
	
	void OnEnable()
	{
		treasureLabel.text = LevelController.self.treasureCount + "/10";
		restartButton.SetActive(true);
		nextButton.SetActive(true);
		// Restart and next appear only when the Tutorial flag is true.
		if (!Data.Self.Tutorial)
		{
		    restartButton.SetActive(false);
		    nextButton.SetActive(false);
		}
		
		// On the last level there is no next button.
		if (Data.Self.CurrentLevel == GameManager.self.levelNames.Length - 1)
		{
			nextButton.SetActive(false);
		}
		
		StartCoroutine(ExecuteShowStar());
	}
	
	IEnumerator ExecuteShowStar()
	{
		for (int i = 0; i < starAnis.Length; ++i)
		{
			starAnis[i].gameObject.SetActive(false);
		}
		
		int tick = 0;
		// levelStar must not exceed starAnis.Length. With 3 stars, stars 0, 1 and 2 play 0.2
		// seconds apart.
		while (tick < LevelController.self.levelStar)
		{
			starAnis[tick].Play(true);
			starAnis[tick].audio.Play();
			tick++;
			yield return new WaitForSeconds(0.2f);
		}

		// The saved flag limits the all-complete panel to a single showing.
		if (!Data.Self.IsAllCompleteShowed)
		{
			bool allComplete = true;	
			for (int i = 0; i < GameManager.self.levelNames.Length; ++i)
			{
				// The first level with no star stops the scan.
				if (Data.Self.GetLevelStar(i) < 1)
				{
					allComplete = false;
					break;
				}
			}
			// Show the all complete panel
			if (allComplete)
			{
				GameObject panel = (GameObject)Instantiate(completePanel);
				// The panel is parented beside this one, with its local transform reset so it sits
				// at the parent's origin at unit scale.
				panel.transform.parent = transform.parent;
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localRotation = Quaternion.identity;
				panel.transform.localScale = Vector3.one;
				panel.SetActive(true);
                Data.Self.IsAllCompleteShowed = true;
			}
		}

        Adunion4Unity.Instance.showInterstitialAd("gamegift");
	}

	public void OnShare()
	{
		GameObject panel = (GameObject)Instantiate(sharePanel);
		panel.transform.parent = transform.parent;
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localRotation = Quaternion.identity;
		panel.transform.localScale = Vector3.one;
		panel.SetActive(true);
	}
	
	public void Restart()
	{
		Player.self.Restart();
		PanelManager.self.levelEndPanel.SetActive(false);
		PanelManager.self.StartChallenge();
		AudioPlayer.self.GameMusic();
	}
	
	public void NextLevel()
	{
		// The clamp keeps the index in range: with 10 level names and level 9 current, 10 clamps
		// back to 9, so the last level is replayed.
		Data.Self.CurrentLevel = Mathf.Clamp(Data.Self.CurrentLevel + 1, 0, GameManager.self.levelNames.Length - 1);
		Player.self.Restart();
		PanelManager.self.levelEndPanel.SetActive(false);
		PanelManager.self.StartChallenge();
		AudioPlayer.self.GameMusic();
	}
	
	public void ReturnToMain()
	{
		Player.self.Restart();
		gameObject.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
	}
}
