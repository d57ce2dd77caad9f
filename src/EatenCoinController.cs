/*
 * Destroys its object whenever it is disabled, so deactivating it removes the object for good.
 */
using UnityEngine;

public class EatenCoinController : MonoBehaviour
{
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
