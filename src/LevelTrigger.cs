/*
 * On trigger entry, tells the follow camera which level's attributes to use.
 */
using UnityEngine;

public class LevelTrigger : MonoBehaviour {

	public int level;

	void OnTriggerEnter()
	{
		smoothfollow.self.SetCurAttribute(level);
	}
}
