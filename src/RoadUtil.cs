/*
 * Positions one road segment by its m_start and m_end markers and forwards coin and trap requests
 * to the ObjectUtil on the same object.
 */
using UnityEngine;

public class RoadUtil : MonoBehaviour {
	
	public delegate void RecycleObjects();
	public RecycleObjects m_recycleObjectDelegate;
	
	public Transform m_start;
	public Transform m_end;
	
	private ObjectUtil objUtil;

	void Awake()
	{
		objUtil = GetComponent<ObjectUtil>();
	}
	
	// Use this for initialization
	void Start () {
		
		m_recycleObjectDelegate += new RecycleObjects(recycle);          
	}

	public Vector3 translateToParentPosition(Vector3 v)
	{
		// Returns the object position that puts m_start at v. With the object at the origin and
		// m_start at (0,0,5), v (0,0,20) gives (0,0,15).
		return v - m_start.position + transform.position;
	}
	
	public Vector3 getNextPosition()
	{
		return m_end.position;
	}
	
	public Quaternion getNextRotation()
	{
		return m_end.rotation;
	}
	
	public void ShowCoin(bool flag)
	{
		objUtil.ShowCoins();
	}
	
	public void ShowSkill(bool flag)
	{
	}

	public void ShowTreasure(bool flag)
	{
	}

	public void ShowTrap() {
		objUtil.ShowTrap();
	}
	
	private void recycle() {
	}
	
}
