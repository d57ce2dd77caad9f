using UnityEngine;
using System.Collections;

/// <summary>
/// The camera's wander path: a smooth closed curve through the child points, taken in name order.
/// </summary>
public class SplineController : MonoBehaviour
{
	private Transform[] points;

	void Awake()
	{
		ArrayList list = new ArrayList();
		for (int i = 0; i < transform.childCount; i++)
		{
			list.Add(transform.GetChild(i));
		}
		list.Sort(new GameObjectNameComparer());
		points = (Transform[])list.ToArray(typeof(Transform));
	}

	/// <summary>
	/// t from 0 to 1 goes once around the curve; each pair of neighbouring points takes an equal
	/// share, and the curve passes through every point (Catmull-Rom).
	/// </summary>
	public Vector3 getPoint(float t)
	{
		int n = points.Length;
		float f = Mathf.Repeat(t, 1f) * n;
		int i = (int)f;
		float u = f - i;
		Vector3 p0 = points[(i + n - 1) % n].position;
		Vector3 p1 = points[i % n].position;
		Vector3 p2 = points[(i + 1) % n].position;
		Vector3 p3 = points[(i + 2) % n].position;
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u * u + (3f * p1 - p0 - 3f * p2 + p3) * u * u * u);
	}
}
