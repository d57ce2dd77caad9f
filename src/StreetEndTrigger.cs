/*
 * Reports only the first trigger entry to the map manager, with its street and index, and ignores
 * later entries until the object is re-enabled.
 */
using UnityEngine;

public class StreetEndTrigger : MonoBehaviour {

	public StreetUtil myStreetUtil;
	public int index;
	
	private bool isTriggered = false;
	
	void OnTriggerEnter () {
	
		if(isTriggered)
		return;
		
		isTriggered = true;
		MapManager.self.TriggerEnd(myStreetUtil, index);
	}
	
	void OnEnable () {
		// Re-arms the trigger each time the object is activated.
		isTriggered = false;
	}
}
