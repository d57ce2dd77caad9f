/*
 * Re-enables this object's collider each time the object is enabled.
 */
using UnityEngine;

public class RoadTriggerUtil : MonoBehaviour {

	void OnEnable()
	{
		collider.enabled = true;
	}
}
