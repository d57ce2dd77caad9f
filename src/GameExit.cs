/*
 * Exit dialog: Escape dismisses it rather than quitting, Confirm quits the application, and an
 * interstitial ad shows on enable once the app-open count exceeds 1.
 */
using UnityEngine;

public class GameExit : MonoBehaviour 
{	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Cancel();
		}
	}
	
	void OnEnable()
	{
		if (Data.Self.AppOpenTime > 1)
		{
			Adunion4Unity.Instance.showInterstitialAd("gamestart");
		}
	}
	
	void Cancel()
	{
		gameObject.SetActive(false);
	}
	
	void Confirm()
	{
		Application.Quit();
	}
}
