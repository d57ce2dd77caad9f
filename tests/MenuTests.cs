/*
 * Checks the menus through Session. Booting shows the main panel with menu music and logs ad
 * preloads. The options set volumes, sensitivity, control, language and the home link. The score
 * panel and the daily life reward are checked, as are the exit dialog and its ads. The camera
 * follows its path points in the menus and trails the runner in a level. The help, about and
 * more-games pages open and come back, and the frame counter reads the measured rate.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BootLoadsMainWithMenuMusicAndPreloadedAds()
	{
		Session game = new Session(false);
		string screen = game.Do("wait 1", "screen");
		Assert.Contains("panels: main panel\n", screen);
		Assert.Contains("sounds: ui music (1.00)", screen);
		Assert.Contains("ad: preload banner", game.Output.ToString());
		Assert.Contains("ad: preload interstitial", game.Output.ToString());
	}

	[Fact]
	public void OptionsReachSoundsControlsLanguageAndAddresses()
	{
		Session game = new Session();
		// One command string sets music to 0.3, effects to 0.4, sensitivity to 0, tilt control and
		// Chinese, then opens the home link.
		string screen = game.Do("click setting", "slide music 0.3", "slide effect 0.4", "slide sensitive 0", "click tilt", "click chinese", "click home", "screen");
		Assert.Contains("ui music (0.30)", screen);
		foreach (GameObject go in Engine.Objects)
			if (go.GetComponent<AudioSource>() != null && !go.name.Contains("music") && go.name != "cheer") Assert.Equal(0.4f, go.GetComponent<AudioSource>().volume);
		Assert.Equal(0.4f, NGUITools.soundVolume);
		// A sensitivity slider at 0 is stored as 0.1, and the reopened slider reads 0.10.
		Assert.Equal(0.1f, Data.Self.Sensitive);
		Assert.Equal(ControlOption.acceleration, Data.Self.CurrentControl);
		Assert.Contains("label tilt chosen", screen);
		Assert.DoesNotContain("label swipe chosen", screen);
		Assert.Contains("label title cn", screen);
		Assert.Contains("open url: http://www.obvanex.com", game.Output.ToString());
		screen = game.Do("click back", "click setting", "click story", "screen");
		Assert.Contains("slider sensitive: 0.10", screen);
		Assert.Contains("story panel(Clone)", screen);
	}

	[Fact]
	public void ScorePanelShowsSavedRecordsAndCompletedLevels()
	{
		Session game = new Session();
		// Records written to Data before the restart are shown by the score panel, and one starred
		// level counts as one completed.
		Data.Self.MaxScore = 950;
		Data.Self.TotalDistance = 1200;
		Data.Self.SetLevelStar(1, 2);
		game.Restart();
		string screen = game.Do("click score", "screen");
		Assert.Contains("label max score: 950\n", screen);
		Assert.Contains("label total distance: 1200\n", screen);
		Assert.Contains("label levels completed: 1\n", screen);
		Assert.Contains("panels: main panel\n", game.Do("click back", "screen"));
	}

	[Fact]
	public void DailyRewardGivesThreeLivesOncePerDay()
	{
		Session game = new Session();
		Assert.Equal(3, Data.Self.Life);
		// The daily reward label shows by 2.8 seconds and is gone by 3. After a restart no reward
		// appears and lives stay at 3.
		Assert.Contains("label daily reward", game.Do("wait 2.8", "screen"));
		Assert.DoesNotContain("label daily reward", game.Do("wait 0.2", "screen"));
		game.Restart();
		Assert.DoesNotContain("label daily reward", game.Do("screen"));
		Assert.Equal(3, Data.Self.Life);
	}

	[Fact]
	public void EscapeOpensTheExitDialogNoClosesItAndYesQuits()
	{
		Session game = new Session();
		// The first Escape opens the exit panel with no ad. After a restart Escape logs the
		// gamestart interstitial, and yes makes Program.Do return false.
		Assert.Contains("game exit panel", game.Do("key Escape", "wait 0.1", "screen"));
		Assert.DoesNotContain("ad: interstitial", game.Output.ToString());
		Assert.DoesNotContain("game exit panel", game.Do("click no", "screen"));
		game.Restart();
		game.Do("key Escape", "wait 0.1");
		Assert.Contains("ad: interstitial gamestart", game.Output.ToString());
		Assert.False(Program.Do("click yes"));
	}

	[Fact]
	public void CameraWandersAlongItsSplineInTheMenus()
	{
		Session game = new Session();
		// At 4.92 seconds the camera is within 0.5 of point 1, and 5 seconds later it is within
		// 0.5 of point 2.
		game.Do("wait 4.92");
		Vector3 point = GameObject.Find("camera path/point 1").transform.position;
		Assert.True(Vector3.Distance(point, Camera.main.transform.position) < 0.5f);
		game.Do("wait 5");
		point = GameObject.Find("camera path/point 2").transform.position;
		Assert.True(Vector3.Distance(point, Camera.main.transform.position) < 0.5f);

		game = Session.Level(0);
		Camera camera = Camera.main;
		Color background = camera.backgroundColor;
		game.Until(() => Session.Position.z > 60);
		// In a level the camera stays 15 to 35 units behind the runner along forward. After a
		// second the fog start, far clip and background colour are in their level ranges.
		Assert.InRange(Vector3.Dot(Session.Position - camera.transform.position, Vector3.forward), 15, 35);
		Assert.Equal(32, Player.self.jumpSpeed);
		game.Do("wait 1");
		Assert.InRange(RenderSettings.fogStartDistance, 80, 99);
		Assert.InRange(camera.farClipPlane, 500, 590);
		Assert.NotEqual(background, camera.backgroundColor);
	}

	[Fact]
	public void MenuExtrasOpenAndComeBack()
	{
		Session game = new Session();
		Assert.Contains("panels: help panel\n", game.Do("click help", "screen"));
		Assert.Contains("panels: main panel\n", game.Do("click back", "screen"));
		Assert.Contains("panels: about panel, genuine dialog\n", game.Do("click about", "click genuine", "screen"));
		Assert.Contains("panels: main panel\n", game.Do("click download", "click close", "wait 0.1", "click back", "screen"));
		Assert.Contains("panels: our games panel\n", game.Do("click moregame", "click ourgame", "wait 0.1", "screen"));
		Assert.Contains("panels: main panel\n", game.Do("click game 1", "click back", "screen"));
		string output = game.Output.ToString();
		Assert.Contains("open url: market://details?id=com.melmelin.tinybeechristmas", output);
		Assert.Contains("open url: http://apps.more-games.example", output);
		Assert.Contains("open url: http://apps.example/game1", output);
	}

	[Fact]
	public void FpsCounterReadsTheMeasuredRate()
	{
		Session game = new Session();
		game.Do("wait 1");
		// After one second FPSCounter reports 50 fps, and the screen shows the same text.
		Assert.Equal("50 fps", FPSCounter.fps);
		Assert.Contains("fps: 50 fps", game.Do("screen"));
	}
}
