/*
 * Randomises a segment's contents each time it is placed, and on disable hides the traps and
 * returns pooled extras.
 */
using UnityEngine;

public class ObjectUtil : MonoBehaviour {

	public GameObject coin;
	public GameObject other;
	public GameObject skill;
	public GameObject bridge;
	private GameObject skillObj;
	private GameObject treasureObj;
	public GameObject[] traps;
	
	public void ShowCoins()
	{
		int _index = Random.Range(0, coin.transform.childCount);
		// No coins when a 0–99 roll falls below 50 minus RoadManager.step. At step 20 that is a
		// 30% chance, and from step 50 on, coins always show.
		if(Random.Range(0, 100) < 50 - RoadManager.self.step)
			_index = -1;
		for(int i=0; i<coin.transform.childCount; i++) {
			coin.transform.GetChild(i).gameObject.SetActive(i == _index);
		}
	}

	public void ShowSkill(bool show) {
	}

	public void ShowTreasure(bool show) {
	}

	public void ShowTrap()
	{
		for(int i=0; i<traps.Length; i++) {
			traps[i].SetActive(false);
		}
		if(Random.Range(0, 100) < 30 - RoadManager.self.step)
			return;

		// Play time picks the trap group: under 3 seconds uses group 0, 3 uses group 1, and so on,
		// capped at the last group.
		int _index = Mathf.Clamp((int)Player.self.playTime - 2, 0, traps.Length - 1);
		ActiveTrap(traps[_index].transform);
		traps[_index].SetActive(true);
	}

	private void ActiveTrap(Transform trapBox) {
		int _index = Random.Range(0, trapBox.childCount);
		for(int i=0; i<trapBox.childCount; i++) {
			trapBox.GetChild(i).gameObject.SetActive(i == _index);
		}
	}
	
	void OnEnable()
	{
		if(other != null)
			other.SetActive(true);
	}
	
	void OnDisable()
	{
		if(traps != null) {
			for(int i=0; i<traps.Length; i++) {
				traps[i].SetActive(false);
			}
		}

		if(skillObj != null){
			ObjectPool.self.addObject(skillObj);
			skillObj = null;
		}
		if(treasureObj != null) {
			ObjectPool.self.addObject(treasureObj);
			treasureObj = null;
		}
	}
}
