/*
 * Plays runs through Session. The tutorial pauses at each hint and revives at the last hint.
 * Endless roads are built and recycled while speed and the HUD grow. Lane shifts, jumps, slides,
 * turns and tilt are tested, along with coin, magnet and invincibility pickups. Wall, trap and
 * fall deaths lead to the fail panel, revive countdown, restart and saved records. Pause and
 * resume are covered. Rules on PlayerAttribute, revive placement and the turn window are checked
 * directly. Helpers count live objects by name and collect active street positions from
 * Engine.Objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests
{
	static bool Paused() { return Player.self.gameState == GameState.pause; }

	[Fact]
	public void TutorialHintsPauseDeathRevivesAtTheLastHintAndTheEndMarksItDone()
	{
		Session game = new Session();
		game.Do("click start", "wait 0.5");
		Assert.NotNull(GameObject.Find("level Tutorial"));
		// Each hint holds the run in the pause state until a touch. The test waits for the pause,
		// reads the hint, touches, then gives the input the hint asks for at a known z.
		game.Until(Paused);
		Assert.Contains("label slide hint", game.Do("wait 1", "screen"));
		Assert.True(Paused());
		game.Do("touch", "wait 0.1");
		Assert.Equal(GameState.normal, Player.self.gameState);
		game.Until(() => Session.Position.z > 45);
		game.Do("swipe down");
		game.Until(Paused);
		Assert.Contains("label jump hint", game.Do("screen"));
		// Touching without jumping lets the runner die. It then pauses at the jump tutorial
		// object's position on the same hint.
		game.Do("touch");
		game.Until(() => Player.self.gameState == GameState.dead);
		game.Until(Paused, 1);
		Assert.Equal(GameObject.Find("jump tutorial").transform.position, Session.Position);
		Assert.Contains("label jump hint", game.Do("screen"));
		game.Do("wait 3");
		game.Until(() => Session.Position.z > 125);
		game.Do("key W");
		game.Until(Paused);
		Assert.Contains("label turn hint", game.Do("touch", "screen"));
		game.Until(() => Session.Position.z > 232);
		// Key A past z 232 turns left, so forward points along negative x.
		game.Do("key A");
		game.Until(Paused);
		Assert.True(Player.self.transform.forward.x < -0.9f);
		Assert.Contains("label swipe hint", game.Do("touch", "screen"));
		// The swipe hint is touched away with no swipe, so the runner dies. The revive keeps the
		// turned heading and shows the same hint, and a swipe right then gets past.
		game.Until(() => Player.self.gameState == GameState.dead);
		game.Until(Paused, 1);
		Assert.True(Player.self.transform.forward.x < -0.9f);
		Assert.Contains("label swipe hint", game.Do("touch", "screen"));
		game.Do("wait 0.1", "swipe right");
		game.Until(Paused);
		Assert.Contains("label collect hint", game.Do("touch", "screen"));
		// The tutorial ends with one treasure. The end panel shows after 3 seconds.
		// Data.Self.Tutorial reads false until main is clicked and true after.
		game.Until(() => Player.self.gameState == GameState.levelEnd);
		Assert.Equal(1, LevelController.self.treasureCount);
		Assert.Contains("panels: tutorial end panel\n", game.Do("wait 3", "screen"));
		Assert.False(Data.Self.Tutorial);
		Assert.Contains("panels: main panel\n", game.Do("click main", "screen"));
		Assert.True(Data.Self.Tutorial);
	}
}

public class EndlessTests
{
	/// <summary>
	/// Counts only objects with that exact name that are active in the hierarchy, so deactivated
	/// pieces are not included.
	/// </summary>
	static int Live(string name)
	{
		int count = 0;
		foreach (GameObject go in Engine.Objects) if (go.name == name && go.activeInHierarchy) count++;
		return count;
	}

	/// <summary>
	/// Collects the positions of active objects whose StreetUtil has isStreet set. A position
	/// missing from a later call means that street was recycled.
	/// </summary>
	static List<Vector3> Streets()
	{
		List<Vector3> streets = new List<Vector3>();
		foreach (GameObject go in Engine.Objects)
			if (go.activeInHierarchy && go.GetComponent<StreetUtil>() != null && go.GetComponent<StreetUtil>().isStreet) streets.Add(go.transform.position);
		return streets;
	}

	[Fact]
	public void EndlessRunBuildsRecyclesSpeedsUpAndShowsTheHud()
	{
		Session game = Session.Endless();
		game.Do("wait 0.5");
		Vector3 first = Streets()[0];
		// At the start one street and ten straight or corner pieces are active.
		Assert.Equal(1, Live("street both") + Live("street left"));
		Assert.Equal(10, Live("straight a") + Live("straight b") + Live("corner left") + Live("corner right"));
		string screen = game.Do("wait 1", "screen");
		Assert.Contains("panels: running panel\n", screen);
		Assert.Contains("label lives: x3\n", screen);
		// The score label shows CurScore truncated to an int.
		Assert.Contains("label score: " + (int)Player.self.attribute.CurScore + "\n", screen);
		Vector3 camera = Camera.main.transform.position, player = Session.Position;
		Assert.InRange(player.z - camera.z, 15, 30);
		game.Drive(() => Streets().Count == 2);
		// Driving goes on until a second street exists and then until the distance board shows,
		// which happens at about 500 m.
		game.Drive(() => RunningPanel.self.distanceBoard.activeSelf);
		Assert.InRange(Player.self.attribute.CurDistance, 500, 502);
		Assert.Contains("label distance: 500 m\n", game.Do("screen"));
		// Once the first street's position is gone, it has been recycled. Two streets remain, and
		// speed has passed 30.
		game.Drive(() => !Streets().Contains(first));
		Assert.Equal(2, Streets().Count);
		Assert.True(Player.self.moveSpeed > 30);
		Assert.InRange(Vector3.Dot(Session.Position - Camera.main.transform.position, Player.self.transform.forward), 10, 40);

		game = new Session();
		Data.Self.Tutorial = true;
		RoadManager roads = RoadManager.self;
		// Cutting each turn array to its first entry leaves generateNextRoad one choice per kind.
		// Running 20 calls inside a Task bounded by 5 seconds turns a hang into a failed assert.
		roads.turn1 = new[] { roads.turn1[0] };
		roads.normalTurn1 = new[] { roads.normalTurn1[0] };
		roads.turn2 = new[] { roads.turn2[0] };
		roads.normalTurn2 = new[] { roads.normalTurn2[0] };
		List<NewRoadInfo> infos = new List<NewRoadInfo>();
		Assert.True(System.Threading.Tasks.Task.Run(() => { game.Do("click start", "wait 0.5"); for (int i = 0; i < 20; i++) roads.generateNextRoad(infos); }).Wait(5000));
		Assert.Equal(1, Live(roads.turn1[0].name));
		Assert.Contains(infos, info => info.Tag == roads.turn2[0].name);
	}

	[Fact]
	public void ControlsShiftLanesJumpSlideTurnAndTilt()
	{
		Session game = Session.Endless();
		game.Do("key A", "wait 0.5");
		// Lanes are 10 apart. A second A at the leftmost lane stays at -10, and swipe right plus D
		// move two lanes to 10.
		Assert.Equal(-10, Session.Position.x, 0);
		game.Do("key A", "wait 0.5");
		Assert.Equal(-10, Session.Position.x, 0);
		game.Do("swipe right", "wait 0.5", "key D", "wait 0.5");
		Assert.Equal(10, Session.Position.x, 0);
		game.Do("key W", "wait 0.2");
		// A jump lifts the runner above y 2 within 0.2 seconds.
		Assert.True(Player.self.doingJump && Session.Position.y > 2);
		game.Do("wait 1.5", "swipe down", "wait 0.2");
		Assert.True(Player.self.downLastTime > 0);
		// Driving ends once a left turn points forward along negative x.
		game.Drive(() => Player.self.transform.forward.x < -0.9f);

		game = new Session();
		Data.Self.Tutorial = true;
		Data.Self.CurrentControl = ControlOption.acceleration;
		Data.Self.Sensitive = 0.5f;
		// At sensitivity 0.5, a tilt of 0.3 gives a shift gear of 0.3. After the slider is set to
		// 1 from the settings, the same tilt gives 0.6.
		game.Do("click start", "wait 0.5", "tilt 0.3", "wait 0.2");
		Assert.Equal(0.3f, Player.self.normalShiftGear, 2);
		// Settings are reached mid-run by pausing, choosing main and confirming with yes.
		game.Do("tilt 0", "click pause", "click main", "click yes", "click setting", "slide sensitive 1", "click back", "click start", "wait 0.5", "tilt 0.3", "wait 0.2");
		Assert.Equal(0.6f, Player.self.normalShiftGear, 2);
	}

	[Fact]
	public void PickupsCountCoinsGiveALifeAtTheHundredthPullWithMagnetAndPassTrapsInvincible()
	{
		Session game = Session.Endless();
		Session.Place("coin", 10);
		game.Do("wait 0.5");
		// The placed coin is taken within half a second, making CurCoin 1.
		Assert.Equal(1, Player.self.attribute.CurCoin);
		Assert.Contains("label coins: 1\n", game.Do("wait 0.1", "screen"));
		// Writing the field directly sets 99 without a reward. The next coin reaches 100, which
		// resets the count and adds a life, from 3 to 4.
		Player.self.attribute.curCoin = 99;
		Session.Place("coin", 10);
		game.Do("wait 0.5");
		Assert.Equal(4, Data.Self.Life);
		Assert.Contains("label life reward", game.Do("screen"));
		// Swapping CoinTrigger for MagnetTrigger makes a pickup pull the coin placed off to the
		// side. It is taken and deactivated, so the count goes from 0 to 1.
		GameObject magnet = Session.Place("coin", 5);
		magnet.AddComponent<MagnetTrigger>();
		Object.Destroy(magnet.GetComponent<CoinTrigger>());
		GameObject side = Session.Place("coin", 25, 10);
		game.Do("wait 1");
		Assert.False(side.activeSelf);
		Assert.Equal(1, Player.self.attribute.CurCoin);
		// The same swap to InvincibleTrigger lets the runner pass the later block without dying.
		GameObject invincible = Session.Place("coin", 5);
		Object.Destroy(invincible.GetComponent<CoinTrigger>());
		invincible.AddComponent<InvincibleTrigger>();
		Session.Place("block", 20);
		game.Do("wait 1");
		Assert.Equal(GameState.normal, Player.self.gameState);
	}
}

public class DeathTests
{
	static bool Dead() { return Player.self.gameState == GameState.dead; }

	[Fact]
	public void TrapWallAndFallKillThenFailPanelReviveRestartAndMainRecords()
	{
		Session game = Session.Endless();
		game.Do("wait 1");
		game.HitABlock();
		// During the 0.9 seconds after the hit, the screen shows hit wall and the running panel.
		// The fail panel appears a tenth of a second later with the truncated score, distance and
		// coins.
		Assert.Contains("hit wall", game.Do("wait 0.9", "screen"));
		Assert.Contains("panels: running panel\n", game.Do("screen"));
		PlayerAttribute run = Player.self.attribute;
		string screen = game.Do("wait 0.1", "screen");
		Assert.Contains("panels: fail panel\n", screen);
		Assert.Contains("label score: " + (int)run.CurScore + "\n", screen);
		Assert.Contains("label distance: " + (int)run.CurDistance + "\n", screen);
		Assert.Contains("label coins: " + run.CurCoin + "\n", screen);
		// Revive costs one life and counts 3, 2, 1 a second apart. The runner stays dead until the
		// countdown ends.
		Assert.Contains("label count down: 3\n", game.Do("click revive", "wait 0.1", "screen"));
		Assert.Equal(2, Data.Self.Life);
		Assert.Contains("label count down: 2\n", game.Do("wait 1", "screen"));
		Assert.Contains("label count down: 1\n", game.Do("wait 1", "screen"));
		Assert.True(Dead());
		game.Do("wait 1");
		Assert.Equal(GameState.normal, Player.self.gameState);

		// The next death leaves canHit set and shows hit wall. Restart goes to the choose panel,
		// and play starts again near z 0.
		game.Drive(Dead, junctions: false);
		Assert.True(Player.self.canHit);
		Assert.Contains("hit wall", game.Do("screen"));
		Assert.Contains("panels: choose panel\n", game.Do("wait 1", "click restart", "screen"));
		game.Do("click play", "wait 0.5");
		Assert.True(Session.Position.z < 20);
		game.Drive(Dead, corners: false);
		// This death plays the fall sound over the game music.
		Assert.Contains("sounds: game music (1.00), fall", game.Do("screen"));
		run = Player.self.attribute;
		screen = game.Do("wait 1", "click main", "screen");
		Assert.Contains("panels: main panel\n", screen);
		Assert.DoesNotContain("run (", screen);
		// Main saves PlayTime 1 and sets max distance, max score and total distance to the last
		// run's truncated values.
		Assert.Equal(1, Data.Self.PlayTime);
		Assert.Equal((int)run.CurDistance, Data.Self.MaxDistance);
		Assert.Equal((int)run.CurScore, Data.Self.MaxScore);
		Assert.Equal((int)run.CurDistance, Data.Self.TotalDistance);
	}

	[Fact]
	public void PauseStopsTimeResumeCountsDownAndConfirmedMainAddsTotals()
	{
		Session game = Session.Endless();
		game.Do("wait 1");
		game.HitABlock();
		// The block death is revived and its countdown waited out before pausing.
		game.Do("wait 1", "click revive", "wait 3.1");
		Vector3 before = Session.Position;
		string screen = game.Do("click pause", "wait 1", "screen");
		Assert.Contains("panels: pause panel\n", screen);
		// Pausing sets timeScale to 0 and freezes the position, and the gamepause ad is logged.
		// Resume shows a countdown and keeps the runner still until it ends, when timeScale
		// returns to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(before, Session.Position);
		Assert.Contains("ad: interstitial gamepause", game.Output.ToString());
		screen = game.Do("click resume", "wait 0.1", "screen");
		Assert.Contains("panels: running panel\n", screen);
		Assert.Contains("label count down: 3\n", screen);
		Assert.Contains("label count down: 1\n", game.Do("wait 2", "screen"));
		Assert.Equal(before, Session.Position);
		game.Do("wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Session.Position.z > before.z);
		// Replace puts the two panel names into one order before matching, so the assert holds
		// whichever of the two is listed first.
		Assert.Contains("panels: confirm exit panel, pause panel\n", game.Do("click pause", "click main", "screen").Replace("pause panel, confirm exit panel", "confirm exit panel, pause panel"));
		Assert.Contains("panels: main panel\n", game.Do("click yes", "screen"));
		// Confirming main after a revived run counts one resurrect and leaves PlayTime at 0.
		Assert.Equal(1, Data.Self.TotalResurrect);
		Assert.Equal(0, Data.Self.PlayTime);
	}
}

public class RunRuleTests
{
	[Fact]
	public void EveryHundredthCoinGivesALifeAndRestartsTheCount()
	{
		Session game = Session.Endless();
		PlayerAttribute run = Player.self.attribute;
		// Writing curCoin skips the CurCoin setter. Through the setter, 98 plus 1 is 99 with no
		// reward. Adding 2 more passes 100, and the count becomes 0 rather than 1, with one life
		// added, moveSpeed added to the score and the life reward shown.
		run.curCoin = 98;
		run.CurCoin += 1;
		Assert.Equal(99, run.CurCoin);
		Assert.Equal(3, Data.Self.Life);
		float score = run.CurScore;
		run.CurCoin += 2;
		Assert.Equal(0, run.CurCoin);
		Assert.Equal(4, Data.Self.Life);
		Assert.Equal(score + Player.self.moveSpeed, run.CurScore);
		Assert.True(RunningPanel.self.lifeReward.activeSelf);
	}

	[Fact]
	public void ReviveReturnsToTheLastRoadEndsPointOrElseToTheStart()
	{
		Session game = Session.Endless();
		game.Do("wait 1");
		game.HitABlock();
		game.Do("wait 1", "click revive");
		// With no road end passed yet, revive returns the runner to the origin.
		Assert.Equal(Vector3.zero, Session.Position);
		game.Do("wait 3");
		GameObject roadEnd = null;
		// The drive stops once the runner's controller overlaps a collider named road end. The
		// next revive puts the runner at that object's first child.
		game.Drive(() =>
		{
			foreach (Collider c in UnityEngine.Physics.Inside(Player.self.GetComponent<CharacterController>()))
				if (c.name == "road end") roadEnd = c.gameObject;
			return roadEnd != null;
		});
		game.HitABlock();
		game.Do("wait 1", "click revive");
		Assert.Equal(roadEnd.transform.GetChild(0).position, Session.Position);

		game = Session.Endless();
		// Records the point where the heading last changed. After a street end is touched, revive
		// must land between that point and the death point along the same heading, facing the same
		// way.
		Vector3 heading = Player.self.transform.forward, turned = Session.Position;
		bool exited = false;
		game.Drive(() =>
		{
			if (Player.self.transform.forward != heading) { heading = Player.self.transform.forward; turned = Session.Position; }
			foreach (Collider c in UnityEngine.Physics.Inside(Player.self.GetComponent<CharacterController>()))
				exited |= c.name.StartsWith("street end");
			return exited;
		});
		game.HitABlock();
		float death = Vector3.Dot(Session.Position - turned, heading);
		game.Do("wait 1", "click revive");
		Assert.InRange(Vector3.Dot(Session.Position - turned, heading), 0, death);
		Assert.Equal(heading, Player.self.transform.forward);
	}

	[Fact]
	public void TheTurnWindowClosesOneSecondAfterEnteringTheTurnBox()
	{
		foreach (float delay in new[] { 0.9f, 1.1f })
		{
			Session game = Session.Endless();
			// With speed pinned at 8, the runner waits 0.9 or 1.1 seconds before pressing A. Only
			// the 0.9 case turns, so the window closes between the two, at one second.
			Player.self.minSpeed = Player.self.maxSpeed = 8;
			game.Drive(() => Session.Position.z > 80 + 40 - 2, junctions: false);
			game.Do("wait " + delay, "key A", "wait 0.5");
			Assert.Equal(delay < 1, Player.self.transform.forward.x < -0.5f);
		}
	}
}
