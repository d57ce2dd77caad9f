/*
 * Chooses which road pieces come next. Each generateNextRoad call appends a lead piece and then a
 * batch of straight and turn pieces to the caller's list. It alternates between two road sets and
 * switches after more than levelLength calls, leading with a transition piece. Each pick avoids
 * repeating the previous prefab of its kind, and every record passes through Settings. reset
 * clears the counters but keeps the per-kind last indexes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {
	
	public static RoadManager self;
	
	public GameObject[] turn1;
	public GameObject[] normalTurn1;
	public GameObject[] normal1;
	public int levelLength = 15;
	
	private int turn1Index = 0;
	private int normalTurn1Index = 0;
	private int normal1Index = 0;
	
	public GameObject[] turn2;
	public GameObject[] normalTurn2;
	public GameObject[] normal2;
	private int turn2Index = 0;
	private int normalTurn2Index = 0;
	private int normal2Index = 0;
	
	public GameObject level1to2;
	public GameObject level2to1;
	
	private int currentLevelLength;
	public int currentLevel;
	public float step;
	
	private int skillCount;
	private bool showCoin;
	
	void Awake() {
		self = this;
		reset();	
	}

	public void reset()
	{
		skillCount = 0;
		showCoin = false;
		step = 0;
		currentLevel = 0;
		currentLevelLength = 0;
	}
	
	public void generateNextRoad(List<NewRoadInfo> _infos)
	{
		// With levelLength 15, calls at lengths 0 to 15 lead with a turn piece. The next call sees
		// 16, resets the count and emits a transition piece, which counts as the first call of the
		// new set.
		if(currentLevelLength > levelLength) {
			currentLevelLength = 0;
			// currentLevel toggles between 0 and 1, and the transition leads into the new set:
			// 1to2 when entering 1, 2to1 when entering 0.
			currentLevel = (currentLevel + 1) % 2;
			switch(currentLevel) {
			case 0:
				_infos.Add(get2To1());
				break;
			case 1:
				_infos.Add(get1To2());
				break;
			default:
				break;
			}
		} else {
			switch(currentLevel) {
			case 0:
				_infos.Add(getTurn1());
				break;
			case 1:
				_infos.Add(getTurn2());
				break;
			default:
				break;
			}
		}
		
		switch(currentLevel) {
		case 0:
			getRoad1(_infos);
			break;
		case 1:
			getRoad2(_infos);
			break;
		default:
			break;
		}
		currentLevelLength ++;
	}
	
	public void getRoad1(List<NewRoadInfo> _infos)
	{
		// Whole seconds of play time pick the batch. At 0 it has five pieces. Otherwise it has
		// three pieces, and the turn moves from the middle at 1, to last at 2, to first from 3 on.
		switch((int)Player.self.playTime) {
		case 0:
			_infos.Add(getNormal1());
			_infos.Add(getNormal1());
			_infos.Add(getNormalTurn1());
			_infos.Add(getNormal1());
			_infos.Add(getNormal1());
			break;
		case 1:
			_infos.Add(getNormal1());
			_infos.Add(getNormalTurn1());
			_infos.Add(getNormal1());
			break;
		case 2:
			_infos.Add(getNormal1());
			_infos.Add(getNormal1());
			_infos.Add(getNormalTurn1());
			break;
		default:
			_infos.Add(getNormalTurn1());
			_infos.Add(getNormal1());
			_infos.Add(getNormal1());
			break;
		}
	}
	
	/// <summary>
	/// Same batch pattern as getRoad1, using the second set's arrays.
	/// </summary>
	public void getRoad2(List<NewRoadInfo> _infos)
	{
		switch((int)Player.self.playTime) {
		case 0:
			_infos.Add(getNormal2());
			_infos.Add(getNormal2());
			_infos.Add(getNormalTurn2());
			_infos.Add(getNormal2());
			_infos.Add(getNormal2());
			break;
		case 1:
			_infos.Add(getNormal2());
			_infos.Add(getNormalTurn2());
			_infos.Add(getNormal2());
			break;
		case 2:
			_infos.Add(getNormal2());
			_infos.Add(getNormal2());
			_infos.Add(getNormalTurn2());
			break;
		default:
			_infos.Add(getNormalTurn2());
			_infos.Add(getNormal2());
			_infos.Add(getNormal2());
			break;
		}
	}
	
	/// <summary>
	/// Rerolls until the index differs from the last one; a single prefab is taken each time.
	/// </summary>
	private NewRoadInfo getTurn1()
	{
		int _index = turn1Index;
		while(turn1.Length > 1 && _index == turn1Index) {
			_index = Random.Range(0, turn1.Length);
		}
		turn1Index = _index;
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = turn1[_index].name;
		Settings(_info);
		// The flip follows Settings, so this lead piece keeps the previous batch's coin flag and
		// the pieces after it get the opposite one. Transition pieces do not flip it.
		showCoin = !showCoin;
		
		return _info;
	}
	
	private NewRoadInfo getNormalTurn1()
	{
		int _index = normalTurn1Index;
		while(normalTurn1.Length > 1 && _index == normalTurn1Index) {
			_index = Random.Range(0, normalTurn1.Length);
		}
		normalTurn1Index = _index;
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = normalTurn1[_index].name;
		Settings(_info);
		return _info;
	}
	
	private NewRoadInfo getNormal1()
	{
		int _index = normal1Index;
		while(normal1.Length > 1 && _index == normal1Index) {
			_index = Random.Range(0, normal1.Length);
		}
		normal1Index = _index;
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = normal1[_index].name;
		Settings(_info);
		return _info;
	}
	
	private NewRoadInfo get1To2()
	{
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = level1to2.name;
		Settings(_info);
		return _info;
	}
	
	private NewRoadInfo getTurn2()
	{
		int _index = turn2Index;
		while(turn2.Length > 1 && _index == turn2Index) {
			_index = Random.Range(0, turn2.Length);
		}
		turn2Index = _index;
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = turn2[_index].name;
		Settings(_info);
		showCoin = !showCoin;
		
		return _info;
	}
	
	private NewRoadInfo getNormalTurn2()
	{
		int _index = normalTurn2Index;
		while(normalTurn2.Length > 1 && _index == normalTurn2Index) {
			_index = Random.Range(0, normalTurn2.Length);
		}
		normalTurn2Index = _index;
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = normalTurn2[_index].name;
		Settings(_info);
		return _info;
	}
	
	private NewRoadInfo getNormal2()
	{
		int _index = normal2Index;
		while(normal2.Length > 1 && _index == normal2Index) {
			_index = Random.Range(0, normal2.Length);
		}
		normal2Index = _index;
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = normal2[_index].name;
		Settings(_info);
		return _info;
	}
	
	private NewRoadInfo get2To1()
	{
		NewRoadInfo _info = new NewRoadInfo();
		_info.Tag = level2to1.name;
		Settings(_info);
		return _info;
	}

	/// <summary>
	/// Runs once per emitted record. step counts every record since reset and feeds ObjectUtil's
	/// coin and trap odds, and every 20th record gets ShowSkill.
	/// </summary>
	void Settings(NewRoadInfo nri) {

		step ++;
		skillCount ++;
		nri.ShowCoin = showCoin;
		if(skillCount >= 20) {
			nri.ShowSkill = true;
			skillCount = 0;
		}
	}
}
