/*
 * In-run HUD for the challenge mode: it copies the level's treasure count into a "/10" label,
 * shows a banner ad while enabled, and runs countdowns before resuming or reviving. Tutorial hints
 * are shown one at a time and hold the player in the pause state until a timeout or a touch ends
 * them. Countdowns read Time.realtimeSinceStartup, so they keep running while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class ChallengeRunningPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it holds the last instance awakened.
	/// </summary>
	public static ChallengeRunningPanel self;
	
	public GameObject treasureObj;
	public UILabel treasureLabel;
	public UILabel countDownLabel;
	
	// Tutorial
	public GameObject tutorialObj;
	public GameObject turnTur;
	public GameObject upTur;
	public GameObject downTur;
	public GameObject swapTur;
	public GameObject tiltTur;
	public GameObject collectTur;
	
	void Awake()
	{
		self = this;
	}
	
	void Update()
	{
		// The label is refreshed only every fifth frame.
		if (Time.frameCount % 5 == 0)
		{
			treasureLabel.text = LevelController.self.treasureCount + "/10";
		}
	}
	
	void OnEnable()
	{
		countDownLabel.gameObject.SetActive(false);
		// The treasure counter appears only when the Tutorial flag is true.
		treasureObj.SetActive(Data.Self.Tutorial);
		Adunion4Unity.Instance.showBannerAd(7);
	}
	
	void OnDisable()
	{
		Adunion4Unity.Instance.closeBannerAd();
	}
	
	public void Resume()
	{
		StartCoroutine(ExecuteResume());
	}
	
	IEnumerator ExecuteResume()
	{
		countDownLabel.gameObject.SetActive(true);
		float time = Time.realtimeSinceStartup + 3f;
		while (time - Time.realtimeSinceStartup >= 0)
		{
			// Shows the remaining whole seconds plus one: with 2.4 s left it reads 3, and with 0.3
			// s left it reads 1. The loop ends once less than zero remains.
			countDownLabel.text = string.Empty + (int)(time - Time.realtimeSinceStartup + 1);
			// Yielding a plain value resumes the loop on the next frame.
			yield return 1;
		}
		countDownLabel.gameObject.SetActive(false);
		// The game unpauses only after the countdown has finished.
		Time.timeScale = 1f;
	}
	
	public void Revive()
	{
		// When the Tutorial flag is false and the tutorial trigger is showing a tutorial, no
		// countdown starts and the player's state is left as it is.
		if (Data.Self.Tutorial || !TutorialTrigger.self.showTutorial)
		{
			StartCoroutine(ExecuteRevive(3f));	
		}
	}
	
	IEnumerator ExecuteRevive(float len)
	{
		countDownLabel.gameObject.SetActive(true);
		float time = Time.realtimeSinceStartup + len;
		while (time - Time.realtimeSinceStartup >= 0)
		{
			countDownLabel.text = string.Empty + (int)(time - Time.realtimeSinceStartup + 1);
			yield return 1;
		}
		countDownLabel.gameObject.SetActive(false);
		Player.self.gameState = GameState.normal;
	}

	public void ShowTutorial(TutorialType type)
	{
		// Every hint is hidden first, so only the one chosen below stays visible.
		tutorialObj.SetActive(true);
		upTur.SetActive(false);
		downTur.SetActive(false);
		turnTur.SetActive(false);
		swapTur.SetActive(false);
		tiltTur.SetActive(false);
		collectTur.SetActive(false);
		switch (type)
		{
		case TutorialType.jump:
			upTur.SetActive(true);
			StartCoroutine(ExecuteHideTutorial(upTur, 3f));
			break;
		case TutorialType.slide:
			downTur.SetActive(true);
			StartCoroutine(ExecuteHideTutorial(downTur, 3f));
			break;
		case TutorialType.turn:
			turnTur.SetActive(true);
			StartCoroutine(ExecuteHideTutorial(turnTur, 3f));
			break;
		case TutorialType.tilt:
			// The tilt hint depends on the control scheme: the swipe graphic for swipe control,
			// the tilt graphic otherwise.
			if (Data.Self.CurrentControl == ControlOption.swipe)
			{
				swapTur.SetActive(true);
				StartCoroutine(ExecuteHideTutorial(swapTur, 3f));
			}
			else
			{
				tiltTur.SetActive(true);
				StartCoroutine(ExecuteHideTutorial(tiltTur, 3f));
			}
			break;
		case TutorialType.collectTreasure:
			collectTur.SetActive(true);
			// The treasure hint stays up for 5 seconds instead of 3.
			StartCoroutine(ExecuteHideTutorial(collectTur, 5f));
			break;
		}
	}
	
	IEnumerator ExecuteHideTutorial(GameObject obj, float len)
	{
		Player.self.gameState = GameState.pause;
		float time = Time.realtimeSinceStartup + len;
		while (time - Time.realtimeSinceStartup >= 0)
		{
			if (Input.touchCount > 0)
			{
				// A touch moves the deadline into the past, so the loop exits on its next check.
				time = Time.realtimeSinceStartup - len;
			}
			yield return 1;
		}
		Player.self.gameState = GameState.normal;
		obj.SetActive(false);
	}
}
