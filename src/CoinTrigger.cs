/*
 * A pickup that, on any trigger contact, adds amount to the player's current coins, plays a shared
 * coin sound found by scene path, hides itself and tells the running panel if one exists; it also
 * hides itself once the player is dead.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour
{

    public int amount = 1;
    private AudioSource coinSound;

    void Awake()
    {
        coinSound = GameObject.Find("/Music/Coin").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Player.self && Player.self.gameState == GameState.dead)
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter()
    {
        Player.self.attribute.CurCoin += amount;
        coinSound.Play();
        gameObject.SetActive(false);
            
        if(RunningPanel.self)
            RunningPanel.self.EatCoin();
    }
}
