/*
 * Copies the followed transform's x and z each frame while keeping its own height; with no target
 * it follows itself and stays put.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour
{
    public  Transform followTrans;
    private Transform tr;
    private Vector3 pos;

    void Awake()
    {
        tr = transform;
        if (followTrans == null)
        {
            followTrans = tr;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        pos = tr.position;
        pos.x = followTrans.position.x;
        pos.z = followTrans.position.z;
        tr.position = pos;
    }
}
