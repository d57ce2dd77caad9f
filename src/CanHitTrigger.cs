/*
 * On entry, passes canHit to the player and sets normalShift to the player's offset along this
 * trigger's right axis, using this trigger as the pivot.
 */
using UnityEngine;

public class CanHitTrigger : MonoBehaviour {

	public bool canHit;
	public SplineController spline;
	float shift = 20;

	void OnTriggerEnter()
	{
		Player.self.canHit = canHit;
		Player.self.normalShift = Vector3.Dot(Player.self.transform.position - transform.position, transform.right);
		Player.self.SetNormalShiftPivot(transform.position, transform.right, false);
	}
}
