/*
 * Spins the object about its local up axis at the inspector-set rotSpeed, scaled by frame time.
 */
using UnityEngine;

public class Rotate1 : MonoBehaviour
{
    public float rotSpeed = 1;

    void Update()
    {
        transform.RotateAroundLocal(Vector3.up, Time.deltaTime * rotSpeed);
    }
}
