/*
 * Exposes the last-awakened instance through the static self, along with its colors and selection
 * follower.
 */
using UnityEngine;

public class ChallengePanel : MonoBehaviour {
	
	public static ChallengePanel self;
	public SelectedFollow selectedFollow;
	public Color unCompleteColor;
	public Color completeColor;
	
	void Awake () {
		self = this;
	}
	
	void OnEnable () {
	}
	
	void OnDisable () {
	}
}
