/*
 * Quit-run confirmation: Confirm adds the run's treasure (in level mode only) and its consumed
 * resurrections to the saved totals, then restarts the player and returns to the main panel.
 * Cancel only hides the dialog.
 */
using UnityEngine;

public class DialogExit : MonoBehaviour
{
	void Cancel()
	{
		gameObject.SetActive(false);
	}
	
	void Confirm()
	{
		if (Data.Self.IsLevelMode)
		{
			Data.Self.TotalTreasure += LevelController.self.treasureCount;
		}
		
		Data.Self.TotalResurrect += Player.self.attribute.resurrectConsumed;
		
		gameObject.SetActive(false);
		Player.self.Restart();

		PanelManager.self.failPanel.SetActive(false);
		PanelManager.self.pausePanel.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
	}
}
