/*
 * Spins the object about its own forward axis. Its speed is picked again at random between 0.3 and
 * 0.7 on every enable, scaled by frame time.
 */
using UnityEngine;

public class SkillRotate : MonoBehaviour
{
    private float rotSpeed;
    private Transform tr;

    void Awake()
    {
        tr = transform;
    }

    void Update()
    {
        tr.RotateAround(transform.forward, Time.deltaTime * rotSpeed);
    }

    void OnEnable()
    {
        rotSpeed = Random.Range(0.3f, 0.7f);
    }
}
