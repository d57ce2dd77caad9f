/*
 * On any trigger entry, stores itself as the static self and, if showTutorial is set, shows its
 * tutorial type on ChallengeRunningPanel.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {

	public static TutorialTrigger self;

	public TutorialType type;
	public bool showTutorial = true;
	private bool triggered = false;

	void Awake()
	{
		triggered = false;
	}

	void OnTriggerEnter()
	{
		self = this;
		
		if(showTutorial)
			ChallengeRunningPanel.self.ShowTutorial(type);
	}

	public void OnRevive()
	{
		// Unlike OnTriggerEnter, this ignores showTutorial and always shows the tutorial.
		ChallengeRunningPanel.self.ShowTutorial(type);
	}
}
