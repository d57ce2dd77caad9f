/*
 * On any trigger contact, raises the level's treasure count before calling TreasureEffect, so the
 * first pickup passes 1, then notifies DeadFXController and hides itself.
 */
using UnityEngine;

public class TreasureTrigger : MonoBehaviour
{
	private AudioSource treasureSound;
	
	void OnTriggerEnter()
	{
		LevelController.self.treasureCount++;
        AudioPlayer.self.GetTreasure();
        AudioPlayer.self.TreasureEffect(LevelController.self.treasureCount);
        DeadFXController.self.OnEatTreasure();
		gameObject.SetActive(false);
	}
}
