/*
 * Close destroys the panel's whole GameObject instead of just hiding it.
 */
using UnityEngine;

public class AllMissionCompletePanel : MonoBehaviour {

	public void Close () {
		Destroy(gameObject);
	}
}
