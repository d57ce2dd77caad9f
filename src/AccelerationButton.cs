/*
 * Recognises a quick tap. OnPress stamps the first touch's position and time. Update cancels the
 * press after 0.2 seconds, after more than 10 pixels of drift, or when a second finger appears. A
 * release inside that window starts a one-second cooldown in attackInterval.
 */
using UnityEngine;

public class AccelerationButton : MonoBehaviour {

	Vector2 pressPosition;
	float pressTime;
	float attackInterval;

	void OnPress(bool isPress)
	{
		if(attackInterval > 0)
			return;

		if(isPress && Input.touchCount == 1) {
			pressPosition = Input.touches[0].position;
			pressTime = Time.realtimeSinceStartup;
		} else if(pressTime + 0.2f > Time.realtimeSinceStartup) {
			pressTime = -1;
			attackInterval = 1;
		}
	}

	void  Update() {
		attackInterval -= Time.deltaTime;

		if(pressTime + 0.2f > Time.realtimeSinceStartup) {
			if(Input.touchCount == 1 && Vector2.Distance(pressPosition, Input.touches[0].position) > 10
			   || Input.touchCount > 1) {
				pressTime = -1;
			}
		} else if(pressTime > 0) {
			pressPosition = Vector2.zero;
			pressTime = -1;
		}
	}
}
