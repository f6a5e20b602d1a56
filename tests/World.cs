using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with its own PlayerPrefs file.
/// </summary>
public abstract class WorldTest : IDisposable
{
	protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected WorldTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		EngineHost.SceneBuilder = null;
		EngineHost.ResourceLoader = null;
		EngineHost.Clear();
	}

	/// <summary>Runs frames of 1/30 s for the given game time.</summary>
	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30f) EngineHost.Frame(1f / 30f);
	}

	/// <summary>What action prints to the Console.</summary>
	protected static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try { action(); } finally { Console.SetOut(old); }
		return sw.ToString();
	}

	public void Dispose()
	{
		EngineHost.Clear();
		if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
	}
}
