/*
 * Keeps its object active by switching it back on whenever Unity disables it.
 */
using UnityEngine;

public class BookControl : MonoBehaviour
{
    void OnDisable()
    {
        gameObject.SetActive(true);
    }
}
