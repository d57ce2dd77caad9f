/*
 * Spins the object about its local up axis, scaled by frame time. Its speed is picked at random
 * between 4 and 6 each time it is enabled.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    private float rotSpeed;
    private Transform tr;

    void Awake()
    {
        tr = transform;
    }

    void Update()
    {
        tr.RotateAroundLocal(Vector3.up, Time.deltaTime * rotSpeed);
    }

    void OnEnable()
    {
        rotSpeed = Random.Range(4f, 6f);
    }
}
