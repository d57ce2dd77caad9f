/*
 * Sets the player's revive point to this trigger the first time it is entered after each enable.
 */
using UnityEngine;

public class RoadEndTrigger : MonoBehaviour {
	
	private bool isTriggered = false;
	
	void OnTriggerEnter() {
		if(isTriggered)
			return;
		isTriggered = true;
		Player.self.SetReviveTrans(transform);
	}
	
	void OnEnable() {
		isTriggered = false;
	}
}
