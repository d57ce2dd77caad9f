/*
 * Builds a street from pooled road segments: one chain starts at side1 and, when side2 is set, a
 * second chain with the same segment types starts at side2. Each segment is placed at the previous
 * segment's exit, one segment per frame. TriggerRoad picks the current chain, whose last segment
 * supplies the end location and rotation, and recycleRoads returns every segment to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StreetUtil : MonoBehaviour {
	
	public RoadUtil myRoadUtil;
	public Transform side1;
	public Transform side2;
	
	private RoadUtil curRoadUtil;
	private List<GameObject> roads1;
	private List<GameObject> roads2;
	private List<GameObject> curRoads;
	
	public bool isStreet = false;
	
	void Awake () {
		roads1 = new List<GameObject>();
		roads2 = new List<GameObject>();
		curRoads = null;
	}
	
	//获取当前路段的出口
	public Vector3 GetEndLocation () {
		// This requires TriggerRoad to have run first, since curRoads is null until then, and the
		// chosen chain must not be empty.
		return curRoads[curRoads.Count-1].GetComponent<RoadUtil>().getNextPosition();
	}
	
	public Quaternion GetEndRotation () {
	
		return curRoads[curRoads.Count-1].GetComponent<RoadUtil>().getNextRotation();
	}
	
	public IEnumerator createNextRoad ( List<NewRoadInfo> _infos ) {
		
		isStreet = true;
		// Yields before placing anything, so isStreet is already true a frame before the first
		// segment exists.
		yield return 1;
		
		Vector3 _loc = side1.position;
		Quaternion _rot = side1.rotation;
		
		GameObject go;

		foreach(NewRoadInfo nri in _infos){
		
			go = ObjectPool.self.getObject(nri.Tag);
			//获得RoadUtil类型
			curRoadUtil = go.GetComponent<RoadUtil>();
			//调整路段位置及角度
			go.transform.rotation = _rot;
			// The segment is positioned relative to _loc, and its own exit then feeds the next
			// segment, which keeps the chain continuous.
			go.transform.position = curRoadUtil.translateToParentPosition(_loc);
			
			//准备记录下一路段位置
			_loc = curRoadUtil.getNextPosition();
			_rot = curRoadUtil.getNextRotation();
			
			go.SetActive(true);
			curRoadUtil.ShowCoin(nri.ShowCoin);
			curRoadUtil.ShowSkill(nri.ShowSkill);
			curRoadUtil.ShowTreasure(nri.ShowTreasure);
			curRoadUtil.ShowTrap();
			roads1.Add(go);
			
			yield return 1;
		}
		
		if(side2 != null) {
			_loc = side2.position;
			_rot = side2.rotation;
			
			foreach(NewRoadInfo nri in _infos){
			
				go = ObjectPool.self.getObject(nri.Tag);
				//获得RoadUtil类型
				curRoadUtil = go.GetComponent<RoadUtil>();
				//调整路段位置及角度
				go.transform.rotation = _rot;
				go.transform.position = curRoadUtil.translateToParentPosition(_loc);
				
				//准备记录下一路段位置
				_loc = curRoadUtil.getNextPosition();
				_rot = curRoadUtil.getNextRotation();
				
				go.SetActive(true);
				curRoadUtil.ShowCoin(nri.ShowCoin);
				curRoadUtil.ShowSkill(nri.ShowSkill);
				curRoadUtil.ShowTreasure(nri.ShowTreasure);
				curRoadUtil.ShowTrap();
				roads2.Add(go);

				yield return 1;
			}
		}
	}
	
	public void TriggerRoad (int _index) {
		
		// Any index other than 1 selects the second chain, which stays empty when side2 is null.
		if(_index == 1) 
			curRoads = roads1;
		else 
			curRoads = roads2;
	}
	
	public bool IsTriggered () {
		
		// Counts as triggered once either chain is selected, even an empty one.
		return curRoads != null;
	}
	
	public void recycleRoads () {
		// Clearing curRoads makes IsTriggered return false until the next TriggerRoad.
		curRoads = null;
		isStreet = false;
		
		foreach(GameObject go in roads1){
			ObjectPool.self.addObject(go);
		}
		roads1.Clear();
		
		foreach(GameObject go in roads2){
			ObjectPool.self.addObject(go);
		}
		roads2.Clear();
	}
}
