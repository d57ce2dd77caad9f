/*
 * On enable, puts body back at this position, kinematic and active, undoing the activate trigger.
 */
using UnityEngine;

public class Trap08Controller : MonoBehaviour {

	public Transform body;

	void OnEnable() {
		body.position = transform.position;
		body.rigidbody.isKinematic = true;
		body.gameObject.SetActive(true);
	}
}
