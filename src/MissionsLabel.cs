/*
 * Shows the mission name for the current level, so missionNames needs an entry for every level
 * index.
 */
using UnityEngine;

public class MissionsLabel : MonoBehaviour
{
	public UILabel missionLabel;
	public string[] missionNames;
	void OnEnable()
	{
		missionLabel.text = missionNames[Data.Self.CurrentLevel];
	}
}
