/*
 * Declares a serializable spline point record and a comparer that orders Transforms by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SplinePoint {
	public Vector3 point;
	public Quaternion rotation;
	public int nextIndex;
	public float preTime;
	public bool isLastIndex;
	public Vector3 forward;
}

public class GameObjectNameComparer : IComparer {
   int IComparer.Compare(object a, object b) {
      // Both arguments are cast to Transform, so comparing any other type throws.
      return ((Transform)a).name.CompareTo(((Transform)b).name);
   }
}
