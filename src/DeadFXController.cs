/*
 * Places the player's particle effects and fires them on request. Each frame it moves onto the
 * player and keeps the landing emitter under the player at the last on-ground height. Player calls
 * the hit, slide, shift, jump and pickup hooks. Sliding and shifting emit only on some frames, so
 * continuous per-frame calls leave a sparse trail, and a treasure pickup turns two emitters on for
 * a timed window.
 */
using UnityEngine;
using System.Collections;

public class DeadFXController : MonoBehaviour
{
    /// <summary>
    /// Set to the last instance that woke; Player reaches the effects through it.
    /// </summary>
    public static DeadFXController self;

    public ParticleSystem hitParticle;

    public ParticleEmitter fallGroundEffectEmitter;
    private Vector3 fallPosition;

    public ParticleEmitter shiftEffectEmitter;

    public ParticleEmitter slideEffectEmitter;

    public ParticleEmitter eatTreasureEmitter;
    public ParticleEmitter shineFxEmitter;

    void Awake()
    {
        self = this;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Player.self.transform.position;
        // Height is refreshed only on ground frames, so in the air the landing emitter stays one
        // unit above the last ground height while x and z still follow the player.
        if (Player.self.isOnGround())
        {
            fallPosition = transform.position + transform.up;
        }
        
        fallPosition.z = transform.position.z;
        fallPosition.x = transform.position.x;
        fallGroundEffectEmitter.transform.position = fallPosition;
    }

    public void OnHit()
    {
        hitParticle.Emit(50);
    }

    public void Sliding()
    {
        // Skips off-ground frames and, on the rest, draws 0 to 99 and skips below 50, about half.
        // Otherwise it emits 1 to 3 particles, because the integer Range excludes its upper bound.
        if (!Player.self.isOnGround() || Random.Range(0, 100) < 50)
        {
            return;
        }
        slideEffectEmitter.Emit(Random.Range(1, 4));
    }

    public void Shifting()
    {
        if (!Player.self.isOnGround() || Random.Range(0, 100) < 50)
        {
            return;
        }
        shiftEffectEmitter.Emit(Random.Range(1, 4));
    }

    public void OnJump()
    {
        fallGroundEffectEmitter.Emit(30);
    }

    //吃到宝藏
    public void OnEatTreasure()
    {
        // Emitters stay on for 3 seconds after the last pickup; a second pickup within that window
        // stops the earlier countdown.
        eatTreasureEmitter.emit = true;
        shineFxEmitter.emit = true;
        StopAllCoroutines();
        StartCoroutine(ExeEatTreasure());
    }

    IEnumerator ExeEatTreasure()
    {
        yield return new WaitForSeconds(3f);
        eatTreasureEmitter.emit = false;
        shineFxEmitter.emit = false;
    }
}
