/*
 * On any trigger contact, switches the player into magnet mode, plays the shared skill sound found
 * under the Music object and hides itself.
 */
using UnityEngine;

public class MagnetTrigger : MonoBehaviour
{
    private AudioSource skillAudio;

    void Awake()
    {
        skillAudio = GameObject.Find("Music/trigger skill").GetComponent<AudioSource>();
    }


    void OnTriggerEnter()
    {
        Player.self.activeMagnetMode();
        skillAudio.Play();
        gameObject.SetActive(false);
    }
}
