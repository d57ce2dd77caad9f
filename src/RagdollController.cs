/*
 * Pushes the ragdoll with Player's deathForce every frame for 0.3 s after it is enabled.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour
{
    public Rigidbody rig;
    private float forceTime;
    void Update()
    {
        if (forceTime < 0f)
        {
            return;
        }
        forceTime -= Time.deltaTime;
        rig.AddForce(Player.self.deathForce);
    }
    
    void OnEnable()
    {
        forceTime = 0.3f;
    }
}
