/*
 * Shows the failure screen for a challenge run, with the treasure count out of 10. The restart and
 * return-to-main buttons share one adShowed flag, which is reset on every enable: the first press
 * shows an interstitial ad and only a later press performs the action.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ChallengeFailPanel : MonoBehaviour {

	public UILabel treasureLabel;
	public GameObject sharePanel;
	public GameObject shareButton;
	
	private bool adShowed = false;
	
	void OnEnable()
	{
		treasureLabel.text = LevelController.self.treasureCount + "/10";
		adShowed = false;
	}
	
	private IEnumerator ExecuteCheckImg (string imgPath) {
		shareButton.SetActive(false);
		// Waiting one frame lets the hidden share button drop out of the screenshot.
		yield return null;
		
		Application.CaptureScreenshot("mission_fail.png");
		// Polls each frame until the file exists at imgPath, and only then shows the share button
		// again.
		while(!File.Exists(imgPath))
			yield return null;
		
		shareButton.SetActive(true);
	}
	
	public void ClickRestart () {
		if(!adShowed) {
			adShowed = true;

			Adunion4Unity.Instance.showInterstitialAd("gamegift");
			return;
		}
		
		Player.self.Restart();
		gameObject.SetActive(false);
		PanelManager.self.StartChallenge();
	}
	
	public void ReturnToMain () {
		// Because the flag is shared, pressing Restart once and then this button goes straight to
		// the main menu.
		if(!adShowed) {
			adShowed = true;

			Adunion4Unity.Instance.showInterstitialAd("gamegift");
			return;
		}
		
		Player.self.Restart();
		gameObject.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
		MapManager.self.RecycleRoads();
	}

	public void OnShare () {
		GameObject go = (GameObject)Instantiate(sharePanel);
		// The copy is parented next to this panel, and its local transform is reset so it sits at
		// the parent's origin with unit scale.
		go.transform.parent = transform.parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
	}
}
