using UnityEngine;

/// <summary>
/// Holds no behaviour; the trap works through its trigger components.
/// </summary>
public class Trap01Controller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
