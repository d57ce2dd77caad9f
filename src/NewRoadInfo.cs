/*
 * Plain data record for one road segment to spawn, filled by RoadManager and read by MapManager.
 * Tag names the ObjectPool entry, and the Show flags choose the segment's content. The bools start
 * false, so ShowSkill stays off unless RoadManager's Settings sets it.
 */
using UnityEngine;

public class NewRoadInfo
{
	private string tag;
	private Vector3 location;
	private Quaternion rot;
	private bool showCoin;
	private bool showSkill;
	private bool showTreasure;
	private bool showChest;
	private string trapTag;
	
	public NewRoadInfo()
	{
		trapTag = null;
	}
	
	public Vector3 Location
	{
		get { return this.location; }
		set { location = value; }
	}
	
	public Quaternion Rot
	{
		get { return this.rot; }
		set { rot = value; }
	}
	
	public bool ShowCoin
	{
		get { return this.showCoin; }
		set { showCoin = value; }
	}
	
	public bool ShowSkill
	{
		get { return showSkill; }
		set { showSkill = value; }
	}
	
	public string Tag
	{
		get { return tag; }
		set { tag = value; }
	}

	public bool ShowTreasure
	{
		get { return showTreasure; }
		set { showTreasure = value; }
	}

	public bool ShowChest
	{
		get { return showChest; }
		set { showChest = value; }
	}

	public string TrapTag
	{
		get { return trapTag; }
		set { trapTag = value; }
	}
}
