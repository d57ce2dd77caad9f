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

	/// <summary>Runs the commands and returns the last screen they printed, if any.</summary>
	public string Do(params string[] commands)
	{
		string screen = null;
		foreach (string command in commands)
		{
			Program.Do(command);
			if (command == "screen") screen = Program.Screen();
		}
		Assert.DoesNotContain("error:", Output.ToString());
		return screen;
	}
}
