/*
 * Kills the player on entry unless the player is dead or paused, or a matching flag lets an active
 * slide, invincibility or jump pass through. isHitWall is passed on to Dead.
 */
using UnityEngine;

public class TrapTrigger : MonoBehaviour {
	public bool slideThrough;
	public bool jumpThrough;
	public bool invincibleThrough;
	public bool isHitWall;

	void OnTriggerEnter()
	{
		if(Player.self.gameState == GameState.dead || Player.self.gameState == GameState.pause)
			return;
		if (Player.self.downLastTime > 0 && slideThrough)
			return;

		if (Player.self.invincibleLastTime > 0 && invincibleThrough)
			return;

		if(Player.self.doingJump && jumpThrough)
			return;

		Player.self.Dead(isHitWall);
		DeadFXController.self.OnHit();
	}
}
