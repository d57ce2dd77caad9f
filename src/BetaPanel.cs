/*
 * Main menu panel. On enable it switches to the menu music, and Escape asks the panel manager for
 * the exit prompt. The help and about buttons swap this panel with a sub-panel and back by
 * toggling their active states, and starting the game builds roads through the map manager.
 */
using UnityEngine;

public class BetaPanel : MonoBehaviour {
	
	public GameObject gameCenterButton;//GameCenter
	public GameObject moreGameButton;
	public GameObject helpPanel;
	public GameObject aboutPanel;
	
	void OnEnable () {

		if(AudioPlayer.self != null)
		//播放menu界面声音
		AudioPlayer.self.UIMusic();
		if(Data.Self != null) {
		}
	}
	
	void OnDisable () {
	}

	void ClickStart () {
		MapManager.self.StartInitRoads();
	}
	
	public void ClickStore () {
		// The tutorial only advances from step 1, so opening the store at any other step changes
		// nothing.
		if(Data.Self.TutorialStep == 1) {
			Data.Self.TutorialStep = 2;
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			PanelManager.self.ShowGameExit();
		}
	}
	
	public void OurGame () {
	}

	public void OnHelp () {
		gameObject.SetActive(false);
		helpPanel.SetActive(true);
	}
	
	public void OnHelpBack () {
		helpPanel.SetActive(false);
		gameObject.SetActive(true);
	}
	
	public void OnMoreGame () {
		Application.OpenURL("http://apps.more-games.example");
	}
	
	public void OnAbout () {
		gameObject.SetActive(false);
		aboutPanel.SetActive(true);
	}
	
	public void OnAboutBack () {
		aboutPanel.SetActive(false);
		gameObject.SetActive(true);
	}
	
	public void ShowGameCenter () {
	}
}
