/*
 * Plays the challenge levels through Session. The level list shows stars and locks, and a locked
 * level is unlocked through the store. A scripted run of level 0 collects every treasure, scores
 * stars and moves on to level 1. Death offers revive, a store purchase, retry, main and give up,
 * and share panels are checked. LevelRuleTests calls the same components directly to pin down the
 * star rule, the treasure check, the last-level bound of NextLevel and the next button.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static bool Dead() { return Player.self.gameState == GameState.dead; }

	[Fact]
	public void LevelListShowsStarsAndLocksAndALockedLevelAsksTheStore()
	{
		Session game = new Session();
		Data.Self.Tutorial = true;
		// Only level 0 holds stars, so it shows a star sprite and only level 1 carries a cloned
		// lock.
		Data.Self.SetLevelStar(0, 3);
		string screen = game.Do("click challenge", "click play", "wait 0.5", "screen");
		Assert.Contains("panels: challenge panel\n", screen);
		Assert.Contains("sprite 0/stars: UI_levels 0.6\n", screen);
		Assert.Contains("sprite 1/lock(Clone): lock", screen);
		Assert.DoesNotContain("sprite 0/lock", screen);
		Assert.Contains("unlock level dialog", game.Do("click 1", "screen"));
		// The store refuses by default: buy closes the dialog and logs a refusal without
		// unlocking. Setting Store.answerPaid makes the next purchase go through.
		Assert.DoesNotContain("unlock level dialog", game.Do("click buy", "screen"));
		Assert.Contains("store: unlock level not paid", game.Output.ToString());
		Assert.False(Data.Self.IsLevelUnlocked(1));
		Store.answerPaid = true;
		screen = game.Do("click 1", "click buy", "screen");
		Assert.True(Data.Self.IsLevelUnlocked(1));
		Assert.DoesNotContain("lock(Clone)", screen);
		game.Do("click 1");
		// Level indices start at 0 while the mission label counts from 1, so index 1 is shown as
		// Level 2.
		Assert.Equal(1, Data.Self.CurrentLevel);
		Assert.Contains("label mission: Level 2: the forest\n", game.Do("click start", "wait 0.5", "screen"));
	}

	[Fact]
	public void LevelPlayCountsTreasuresScoresStarsUnlocksAndEnds()
	{
		Session game = Session.Level(0);
		// Level 1 already holds a star before level 0 is finished, and the level 0 end screen is
		// later expected to add the all complete panel.
		Data.Self.SetLevelStar(1, 1);
		Assert.NotNull(GameObject.Find("level 1"));
		Assert.NotNull(GameObject.Find("MapManager"));
		// These z thresholds are where level 0 needs input: a jump past 135, a slide past 362 and
		// a right shift past 765. With them the run collects all 10 treasures.
		game.Until(() => Session.Position.z > 135);
		game.Do("key W");
		game.Until(() => Session.Position.z > 275);
		Assert.Contains("label treasures: 3/10\n", game.Do("screen"));
		game.Until(() => Session.Position.z > 362);
		game.Do("swipe down");
		game.Until(() => Session.Position.z > 440);
		// After the slide, invincibility is running when the trap is passed, and the trap body is
		// expected to drop below y 6 and deactivate.
		Assert.True(Player.self.invincibleLastTime > 0);
		Transform body = GameObject.Find("level 1/trap08/body").transform;
		game.Until(() => !body.gameObject.activeSelf, 2);
		Assert.True(body.position.y < 6);
		game.Until(() => Session.Position.z > 640);
		Assert.Equal(4, Player.self.attribute.CurCoin);
		game.Until(() => Session.Position.z > 705);
		Assert.Equal(-20, smoothfollow.self.targetShift);
		game.Until(() => Session.Position.z > 765);
		Assert.True(Player.self.canHit);
		game.Do("key D");
		game.Until(() => Player.self.gameState == GameState.levelEnd);
		Assert.Equal(10, LevelController.self.treasureCount);
		// Ten of ten treasures with no revive gives 5 stars, unlocks level 1, marks treasure 0
		// collected and adds 10 to saved treasure.
		Assert.Equal(5, Data.Self.GetLevelStar(0));
		Assert.True(Data.Self.IsLevelUnlocked(1) && Data.Self.IsTreasureCollected(0));
		Assert.Equal(10, Data.Self.Treasure);
		// The end panels appear only after a delay, so 4.2 seconds pass before the screen is read.
		string screen = game.Do("wait 4.2", "screen");
		Assert.Contains("panels: level end panel, all complete panel(Clone)\n", screen);
		Assert.Contains("label treasures: 10/10\n", screen);
		Assert.Contains("buttons: restart, next, main, share, star 1, star 2, star 3, star 4, star 5, close\n", screen);
		for (int i = 1; i <= 5; i++) Assert.True(GameObject.Find("level end panel/star " + i).activeSelf);
		Assert.Contains("share panel(Clone)", game.Do("click share", "screen"));
		// Share and the all complete panel are closed before next, which loads level 2 and removes
		// level 1.
		game.Do("click cancel", "click close", "click next", "wait 0.5");
		Assert.Equal(1, Data.Self.CurrentLevel);
		Assert.NotNull(GameObject.Find("level 2"));
		Assert.Null(GameObject.Find("level 1"));
		game.Until(() => Session.Position.z > 135);
		game.Do("key W");
		game.Until(() => Session.Position.z > 362);
		game.Do("swipe down");
		game.Until(() => Session.Position.z > 765);
		game.Do("key D");
		game.Until(() => Player.self.gameState == GameState.levelEnd);
		screen = game.Do("wait 4.2", "screen");
		// Level 1 is the last level, so its end panel has no next button.
		Assert.Contains("panels: level end panel\n", screen);
		Assert.DoesNotContain("next", screen);
		Assert.Contains("panels: main panel\n", game.Do("click main", "screen"));
	}

	[Fact]
	public void LevelDeathOffersReviveBuyAgainMainAndGiveUp()
	{
		Session game = Session.Level(0);
		game.Until(Dead);
		string screen = game.Do("wait 1.1", "screen");
		Assert.Contains("panels: resurrect panel\n", screen);
		Assert.Contains("label lives: x3\n", screen);
		// Revive spends one life, from 3 to 2, and starts a countdown from 3. After 3 seconds the
		// runner is back in the normal state.
		Assert.Contains("label count down: 3\n", game.Do("click revive", "wait 0.1", "screen"));
		Assert.Equal(2, Data.Self.Life);
		game.Do("wait 3");
		Assert.Equal(GameState.normal, Player.self.gameState);
		game.HitABlock();
		// While the store refuses, the revive pack leaves lives at 2. Once paid, the pack adds 2,
		// so lives go from 2 to 4.
		game.Do("wait 1", "click buy");
		Assert.Contains("store: revive pack not paid", game.Output.ToString());
		Assert.Equal(2, Data.Self.Life);
		Store.answerPaid = true;
		game.Do("click buy");
		Assert.Equal(4, Data.Self.Life);
		Data.Self.Life = 0;
		// With zero lives revive does nothing and the resurrect panel stays. Again restarts the
		// level near its start and counts one resurrect.
		Assert.Contains("panels: resurrect panel\n", game.Do("click revive", "screen"));
		Assert.Contains("panels: challenge running panel\n", game.Do("click again", "wait 0.5", "screen"));
		Assert.Equal(1, Data.Self.TotalResurrect);
		Assert.True(Session.Position.z < 30);
		game.Until(() => LevelController.self.treasureCount == 1);
		game.HitABlock();
		Assert.Contains("panels: main panel\n", game.Do("wait 1", "click main", "screen"));
		Assert.Equal(2, Data.Self.TotalTreasure);

		game.Do("click challenge", "click play", "click start", "wait 0.5");
		game.Until(Dead);
		screen = game.Do("wait 1", "click giveup", "wait 1.1", "screen");
		Assert.Contains("panels: challenge fail panel\n", screen);
		Assert.Contains("label treasures: 1/10\n", screen);
		// Split returns one more piece than there are matches, so comparing the counts shows the
		// first restart click plays exactly one gamegift interstitial while the fail panel stays.
		// The second click restarts.
		int ads = game.Output.ToString().Split("ad: interstitial gamegift").Length;
		Assert.Contains("panels: challenge fail panel\n", game.Do("click restart", "screen"));
		Assert.Equal(ads + 1, game.Output.ToString().Split("ad: interstitial gamegift").Length);
		Assert.Contains("panels: challenge running panel\n", game.Do("click restart", "wait 0.5", "screen"));
	}

	[Fact]
	public void ShareButtonsPutASharePanelBesideAndTheSuccessPopupCloses()
	{
		Session game = Session.Level(0);
		game.Until(Dead);
		Transform panels = PanelManager.self.transform;
		game.Do("wait 1", "click share");
		// The share panel is parented to PanelManager's transform whether it is opened from the
		// resurrect panel or from the fail panel.
		Assert.Same(panels, GameObject.Find("share panel(Clone)").transform.parent);
		game.Do("click cancel", "click giveup", "wait 1.1", "click share");
		Assert.Same(panels, GameObject.Find("share panel(Clone)").transform.parent);
		string screen = game.Do("click send", "screen");
		Assert.Contains("label share result: Shared!", screen);
		Assert.DoesNotContain("share panel(Clone)", screen);
		Assert.DoesNotContain("share popup panel", game.Do("click close", "screen"));
	}
}

public class LevelRuleTests
{
	[Fact]
	public void StarsFollowTheTreasureAndReviveThresholdsAndTheBestIsKept()
	{
		Session game = Session.Level(0);
		GameObject end = GameObject.Find("level 1/level end");
		// Each case is treasures, resurrects consumed and expected stars. For example, 10
		// treasures with 1 revive give 4 stars, with 4 revives give 1, and 2 treasures with none
		// give 1. Sending OnTriggerEnter to the level end applies the rule without running.
		int[][] cases = { new[] { 2, 0, 1 }, new[] { 3, 0, 2 }, new[] { 9, 0, 5 }, new[] { 10, 0, 5 }, new[] { 10, 1, 4 }, new[] { 10, 4, 1 } };
		foreach (int[] c in cases)
		{
			LevelController.self.treasureCount = c[0];
			Player.self.attribute.resurrectConsumed = c[1];
			end.SendMessage("OnTriggerEnter");
			Assert.Equal(c[2], LevelController.self.levelStar);
		}
		// Later, lower results in the loop do not replace the best saved value of 5.
		Assert.Equal(5, Data.Self.GetLevelStar(0));
	}

	[Fact]
	public void TheTreasureCheckKillsARunnerWithoutTreasure()
	{
		Session game = Session.Level(0);
		// Moving left first keeps the runner off the treasures, so it dies at the treasure check
		// between z 290 and 300 with a count of 0.
		game.Do("key A");
		game.Until(() => Session.Position.z > 135);
		game.Do("key W");
		game.Until(() => Player.self.gameState == GameState.dead);
		Assert.Equal(0, LevelController.self.treasureCount);
		Assert.InRange(Session.Position.z, 290, 300);
	}

	[Fact]
	public void NextLevelStaysAtTheLastLevel()
	{
		Session game = Session.Level(1);
		Assert.Equal(1, Data.Self.CurrentLevel);
		// Level 1 is the last level, so NextLevel keeps CurrentLevel at 1 and loads level 2 again.
		PanelManager.self.levelEndPanel.GetComponent<LevelEndPanel>().NextLevel();
		Assert.Equal(1, Data.Self.CurrentLevel);
		game.Do("wait 0.5");
		Assert.NotNull(GameObject.Find("level 2"));
	}

	[Fact]
	public void TheLevelEndPanelOffersNextAgainAfterTheLastLevel()
	{
		Session game = Session.Level(1);
		// The next button is set when the panel is activated. It is hidden while the last level is
		// current and shown after CurrentLevel is set to 0.
		GameObject panel = PanelManager.self.levelEndPanel, next = panel.GetComponent<LevelEndPanel>().nextButton;
		panel.SetActive(true);
		Assert.False(next.activeSelf);
		panel.SetActive(false);
		Data.Self.CurrentLevel = 0;
		panel.SetActive(true);
		Assert.True(next.activeSelf);
	}
}
