using UnityEngine;

public class CoinMove : MonoBehaviour
{
    private bool actived = false;
    private float pullFactor = 0;
    private Transform tr;

    void Awake()
    {
        tr = transform.parent;
    }
    void OnEnable()
    {
        actived = false;
    }

    /// <summary>
    /// pullFactor grows by 5 per second and is used as the Lerp factor, so the coin reaches the
    /// player after about 0.2 s.
    /// </summary>
    void Update()
    {
        if (!actived) return;
        pullFactor += Time.deltaTime * 5;
        tr.position = Vector3.Lerp(tr.position, Player.self.transform.position, pullFactor);
    }

    /// <summary>
    /// Only a trigger entered while the magnet is active starts the pull; otherwise the coin stays
    /// put.
    /// </summary>
    void OnTriggerEnter()
    {
        if (Player.self.magnetLastTime > 0)
        {
            actived = true;
            pullFactor = 0;
        }
    }
}
