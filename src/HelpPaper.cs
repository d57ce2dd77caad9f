/*
 * Hides this help page when it receives an OnClick message.
 */
using UnityEngine;

public class HelpPaper : MonoBehaviour {
	private void OnClick() {
		gameObject.SetActive(false);
	}
}
