/*
 * Reuses scene objects keyed by name. addObject deactivates an object, parks it at
 * (1000,1000,1000) under the pool and files it under its name. getObject hands out the oldest
 * parked object, or, when none is left, instantiates the prefab of that name inactive. Object
 * names must equal prefab names, since the name is the key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool: MonoBehaviour
{
	public static ObjectPool self;
	public GameObject[] prefabs;
	
	private Dictionary<string, List<GameObject>> dics;
	private Vector3 initLocation;

	private List<GameObject> tmpList;
	private Transform trans;
	
	void Awake() {
		self = this;
		dics = new Dictionary<string, List<GameObject>>();
		initLocation = Vector3.one * 1000;
		trans = transform;
	}

	IEnumerator initObjects() {
		int len = prefabs.Length;
		int i = 0;
		while(i < len) {
			GameObject obj = (GameObject)Instantiate(prefabs[i], initLocation, Quaternion.identity);
			obj.name = prefabs[i].name;
			obj.SetActive(true);
			yield return 1;
			addObject(obj);
			i ++;
		}
	}
	
	public void addObject(GameObject _obj)
	{
		_obj.SetActive(false);
		_obj.transform.position = initLocation;
		_obj.transform.parent = trans;
		string _tag = _obj.name;
		if(dics.TryGetValue(_tag, out tmpList)) {
			tmpList.Add(_obj);
		} else {
			tmpList = new List<GameObject>();
			tmpList.Add(_obj);
			dics.Add(_tag, tmpList);
		}
	}
	
	public GameObject getObject(string _tag)
	{
		// An existing but empty list falls through to instantiation just like a missing key.
		if(dics.TryGetValue(_tag, out tmpList) && tmpList.Count > 0) {
			GameObject obj = tmpList[0];
			tmpList.RemoveAt(0);
			obj.transform.parent = null;
			return obj;
		} else {
			// Fresh instances are stored only once they come back through addObject. A tag with no
			// matching prefab returns null.
			int len = prefabs.Length;
			for(int i=0; i<len; i++) {
				if(prefabs[i].name.Equals(_tag)) {
					GameObject obj = (GameObject)Instantiate(prefabs[i], initLocation, Quaternion.identity);
					obj.name = prefabs[i].name;
					obj.SetActive(false);
					return obj;
				}
			}
		}
		return null;
	}
}
