/*
 * Wraps the character's Animation component and sounds. Player calls the play methods every
 * physics step, and this picks the clip and starts or stops the matching sound loops. The running
 * sound plays only while running and is stopped by jump and slide. Death hides the model and
 * spawns a ragdoll copy, and InitAnimation and ResurrectAnimation show the model again and destroy
 * that copy.
 */
using UnityEngine;

public class ModelControl : MonoBehaviour
{
    //跑动动画
    public string runName;
    //跳跃动画
    public string jumpName;

    //滑行
    public string slideName;
    //滑行时间
    public float slideTime = 1f;

    //滑板动画
    public string skateName;

    public string idleName;
    public string cheerName;
    //撞到墙的声音
    public AudioSource hitWallSound;
    //滑行声音
    public AudioSource slideSound;
    //下落的声音
    public AudioSource fallSound;
    //跑步声音
    public AudioSource runSound;
    //起跳声音
    public AudioSource jumpSound;

    public GameObject ragdollPrefab;
    private GameObject ragdoll;

    public Animation ani;

    void Awake()
    {
        ani[runName].speed = 1.2f;
        ani[jumpName].wrapMode = WrapMode.ClampForever;
        ani[jumpName].speed = 0.7f;
        // Player uses this as the slide duration, so a slide lasts one pass of the slide clip
        // whatever value the inspector held.
        slideTime = ani[slideName].length;
    }

    void Update()
    {
        // Cheer is requested again every frame while the player stays in the level-end state.
        if (Player.self.gameState == GameState.levelEnd)
        {
            Cheer();
        }
    }

    public void playRun()
    {
        ani.Play(runName);
        if (!runSound.isPlaying)
        {
            runSound.Play();
        }
    }

    public void playJump()
    {
        ani.Play(jumpName);
        if (runSound.isPlaying)
        {
            runSound.Stop();
        }
    }

    public void playSlide()
    {
        ani.Play(slideName);
        if (runSound.isPlaying)
        {
            runSound.Stop();
        }

        // playSlide runs every frame of a slide, so the clip-time check limits the sound start to
        // the moment the slide clip is at time 0.
        if (!slideSound.isPlaying && ani[slideName].time == 0)
        {
            slideSound.Play();
        }
    }

    public void Cheer()
    {
        ani.Play(cheerName);
    }

    public void playSkate()
    {
        ani.Play(skateName);
    }

    public void playIdle()
    {
        ani.Play(idleName);
    }

    public void StopPlay()
    {
        ani.Stop();
    }

    //碰到墙
    public void HitWallSound()
    {
        if (hitWallSound.isPlaying)
        {
            return;
        }
        hitWallSound.volume = Data.Self.EffectVolumn * 0.6f;
        hitWallSound.Play();
    }

    public void JumpSound()
    {
        jumpSound.Play();
    }

    public void FallSound()
    {
        if (!fallSound.isPlaying)
        {
            fallSound.volume = Data.Self.EffectVolumn * 0.6f;
            fallSound.Play();
        }
    }

    public void EnableRagdoll()
    {
        // The model is hidden before the prefab check, so without a prefab the character stays
        // invisible until DisableRagdoll runs.
        gameObject.SetActive(false);
        if (ragdollPrefab == null)
        {
            return;
        }
        ragdoll = (GameObject)Instantiate(ragdollPrefab, transform.position, transform.rotation);
    }

    public void InitAnimation()
    {
        DisableRagdoll();
        playIdle();
    }

    public void ResurrectAnimation()
    {
        DisableRagdoll();
        playRun();
    }

    private void DisableRagdoll()
    {
        gameObject.SetActive(true);
        if (ragdoll != null)
        {
            Destroy(ragdoll);
            ragdoll = null;
        }
    }
}
