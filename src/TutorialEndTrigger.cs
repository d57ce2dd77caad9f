/*
 * On contact, ends the tutorial level: it awards one treasure, sets tutorial step 1, shows the
 * level end and plays cheer sounds.
 */
using UnityEngine;

public class TutorialEndTrigger : MonoBehaviour {

	void OnTriggerEnter()
	{
		Player.self.gameState = GameState.levelEnd;
		
		Data.Self.Treasure++;
		Data.Self.TutorialStep = 1;
		PanelManager.self.OnLevelEnd ();
		AudioPlayer.self.Cheer();
		AudioPlayer.self.LevelEnd();
	}
}
