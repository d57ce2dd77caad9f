/*
 * Builds the endless road one segment at a time. RoadManager fills roadInfos with descriptions,
 * and createRoad takes the first one, pulls a matching object from ObjectPool, aligns it with the
 * previous end and activates its content. TriggerEnd starts the next createRoad when the player
 * reaches a street's end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager: MonoBehaviour {

	public static MapManager self;

	public Transform startPoint;
	public GameObject startRoad;

	private List<NewRoadInfo> roadInfos;
	private List<GameObject> curRoads;
	private StreetUtil curStreetUtil;

	private GameObject _roadObj;
	private StreetUtil _roadSu;
	private RoadUtil _ru;

	void Awake()
	{
		self = this;
		curRoads = new List<GameObject>();
		roadInfos = new List<NewRoadInfo>();
	}
	
	public void StartInitRoads()
	{
		RoadManager.self.reset();
		roadInfos.Clear();
		RecycleRoads();

		startRoad.SetActive(true);

		GameManager.self.LevelClear();

		// Level mode, or a false Tutorial flag, loads a scene level instead of generating roads.
		if (Data.Self.IsLevelMode || !Data.Self.Tutorial)
			GameManager.self.LevelPlay();
		else
			StartCoroutine(initRoads());
	}

	public void RecycleRoads()
	{
		while(curRoads.Count > 0) {
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			_roadSu.recycleRoads();
			ObjectPool.self.addObject(_roadObj);
			curRoads.RemoveAt(0);
		}
	}

	IEnumerator initRoads()
	{
		yield return StartCoroutine(createRoad(startPoint.position, startPoint.rotation));
	}

	IEnumerator createRoad(Vector3 _loc, Quaternion _rot)
	{
		yield return 1;
		// Keeps at most two live segments: once two exist, the oldest returns to the pool and the
		// fixed start road is hidden.
		if(curRoads.Count >= 2) {
			startRoad.SetActive(false);
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			_roadSu.recycleRoads();
			ObjectPool.self.addObject(_roadObj);
			curRoads.RemoveAt(0);
		}

		RoadManager.self.generateNextRoad(roadInfos);

		// Only the first description is built here. The rest are handed to the street's
		// createNextRoad and cleared afterwards.
		NewRoadInfo nri = roadInfos[0];
		roadInfos.RemoveAt(0);
		_roadObj = ObjectPool.self.getObject(nri.Tag);
		if (_roadObj == null) Debug.Log("road " + nri.Tag + " not exist");
		_roadSu = _roadObj.GetComponent<StreetUtil>();
		_ru = _roadSu.myRoadUtil;
		
		_roadObj.transform.rotation = _rot;
		// Rotation is set first because m_start's world position depends on it.
		_roadObj.transform.position = _ru.translateToParentPosition(_loc);
		_roadObj.SetActive(true);
		_ru.ShowCoin(nri.ShowCoin);
		_ru.ShowSkill(nri.ShowSkill);
		_ru.ShowTreasure(nri.ShowTreasure);
		_ru.ShowTrap();
		
		curRoads.Add(_roadObj);
		
		yield return StartCoroutine(_roadSu.createNextRoad(roadInfos));
		roadInfos.Clear();
	}

	public void TriggerEnd(StreetUtil su, int idx) {
		// Each street spawns its successor once; later entries and non-street segments are
		// ignored.
		if(su.IsTriggered() || !su.isStreet)
			return;

		su.TriggerRoad(idx);
		StartCoroutine(createRoad(su.GetEndLocation(), su.GetEndRotation()));
	}
}
