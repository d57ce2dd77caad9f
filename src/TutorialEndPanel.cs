/*
 * Closing this panel marks the tutorial done, selects level mode at level 0, and returns to the
 * main panel.
 */
using UnityEngine;

public class TutorialEndPanel : MonoBehaviour {

	
	void OnEnable()
	{
	}
	
	void ReturnToMain()
	{
		Data.Self.Tutorial=true;
		Data.Self.IsLevelMode=true;
		Data.Self.CurrentLevel=0;
		Player.self.Restart();
		gameObject.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);

	}
}
