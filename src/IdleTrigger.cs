/*
 * Sends Active to its parent when any collider enters this trigger.
 */
using UnityEngine;

public class IdleTrigger : MonoBehaviour
{
    public Transform standPoint;
	// Use this for initialization
	void Start ()
    {
	    
	}

    void OnTriggerEnter()
    {
        transform.parent.SendMessage("Active");
    }
}
