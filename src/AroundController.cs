/*
 * On any trigger entry, sets the follow camera's target shift to this object's shift value.
 */
using UnityEngine;

public class AroundController : MonoBehaviour {

	public float shift = -80;

	void OnTriggerEnter()
	{
		smoothfollow.self.targetShift = shift;
	}
}
