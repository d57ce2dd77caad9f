/*
 * Both handlers, Close and GetCrystal, only hide this money warning panel.
 */
using UnityEngine;

public class MoneyWarnPanel : MonoBehaviour {
	private void Close() {
		gameObject.SetActive(false);
	}

	private void GetCrystal() {
		gameObject.SetActive(false);
	}
}
