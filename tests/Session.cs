using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program in this process as a player would: a start with its own saved prefs, then typed
/// commands; what it prints is kept.
/// </summary>
public class Session
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	public readonly StringWriter Output = new StringWriter();

	public Session(bool boot = true)
	{
		Console.SetOut(Output);
		Restart(boot);
	}

	/// <summary>A new start of the program on the same saved prefs.</summary>
	public void Restart(bool boot = true)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
		typeof(Data).GetField("self", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Store.answerPaid = false;
		Program.Start();
		if (boot) Do("wait 0.1");
	}

	public static Vector3 Position { get { return Player.self.transform.position; } }

	/// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
	public void Until(Func<bool> done, float seconds = 30)
	{
		for (int frame = 0; !done(); frame++)
		{
			Assert.True(frame < seconds * 50, "timed out:\n" + Program.Screen());
			Do("wait 0.02");
		}
	}

	/// <summary>Starts an endless run on a save whose tutorial is done.</summary>
	public static Session Endless()
	{
		Session game = new Session();
		Data.Self.Tutorial = true;
		game.Do("click start", "wait 0.1");
		return game;
	}

	/// <summary>Starts a story level from the menus on a save whose tutorial is done.</summary>
	public static Session Level(int level)
	{
		Session game = new Session();
		Data.Self.Tutorial = true;
		Data.Self.SetLevelUnlocked(level);
		game.Do("click challenge", "click play", "click " + level, "click start", "wait 0.5");
		return game;
	}

	/// <summary>Runs, turning in the turn boxes of junctions and corners as asked, until the condition holds.</summary>
	public void Drive(Func<bool> done, bool junctions = true, bool corners = true, bool invincible = true, float seconds = 60)
	{
		Collider turned = null;
		Until(() =>
		{
			if (invincible) Player.self.invincibleLastTime = 9;
			foreach (Collider box in UnityEngine.Physics.Inside(Player.self.GetComponent<CharacterController>()))
				if (box.CompareTag("turn box") && box != turned && (box.transform.parent.name.StartsWith("street") ? junctions : corners))
				{
					turned = box;
					Do(box.name == "turn_right" ? "key D" : "key A");
				}
			return done();
		}, seconds);
	}

	/// <summary>Runs into a block ahead, as a player who misses it does.</summary>
	public void HitABlock()
	{
		Player.self.invincibleLastTime = -1;
		GameObject block = Place("block", 10);
		Until(() => Player.self.gameState == GameState.dead, 1);
		UnityEngine.Object.Destroy(block);
	}

	/// <summary>A copy of the first object of that name (a prefab's too), ahead of the player and to its side.</summary>
	public static GameObject Place(string name, float ahead, float side = 0)
	{
		Transform player = Player.self.transform;
		foreach (GameObject go in Engine.Objects)
			if (go.name == name)
			{
				GameObject copy = (GameObject)UnityEngine.Object.Instantiate(go, player.position + player.forward * ahead + player.right * side + Vector3.up * 3, player.rotation);
				copy.SetActive(true);
				return copy;
			}
		return null;
	}

	/// <summary>Runs the commands and returns the last screen they printed, if any.</summary>
	public string Do(params string[] commands)
	{
		string screen = null;
		foreach (string command in commands)
		{
			Program.Do(command);
			if (command == "screen") screen = Program.Screen();
		}
		string output = Output.ToString();
		int error = output.IndexOf("error:");
		Assert.True(error < 0, error < 0 ? null : output.Substring(error));
		return screen;
	}
}
