/*
 * Enabling this panel freezes game time and requests a pause ad.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {

	void OnEnable()
	{
		Time.timeScale=0;
        Adunion4Unity.Instance.showInterstitialAd("gamepause");

	}
}
