/*
 * Kills the player on entry if no treasure has been collected in this level.
 */
using UnityEngine;

public class TreasureCheckTrigger : MonoBehaviour {

	void OnTriggerEnter()
	{
		if(LevelController.self.treasureCount < 1) {
			Player.self.Dead(false);
		}
	}
}
