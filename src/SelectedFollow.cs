using UnityEngine;

public class SelectedFollow : MonoBehaviour 
{
	public Transform target;
	// Update is called once per frame
	void Update () 
	{
		if(target != null)
		{
			// Sits one unit behind the target along this object's own forward direction.
			transform.position = target.position - transform.forward;
		}
	}
}
