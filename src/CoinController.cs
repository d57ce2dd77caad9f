/*
 * Each time the object is enabled, its body child goes back to the parent's origin, unrotated and
 * visible, so a reused coin always starts in its rest pose.
 */
using UnityEngine;

public class CoinController : MonoBehaviour
{
    public Transform coinBody;

    void OnEnable()
    {
        coinBody.localPosition = Vector3.zero;
        coinBody.localRotation = Quaternion.identity;
        coinBody.gameObject.SetActive(true);
    }
}
