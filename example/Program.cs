using System;

/// <summary>
/// Starts the game at SceneTop and reads a tap (a button's name) a line from standard input.
/// GAME_SEED seeds Random, so one tap sequence plays the same way each time.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Host.Start();
		Console.WriteLine(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(Host.Tap(line));
			Host.Run(Host.TapSeconds);
			Console.WriteLine(Host.Screen());
		}
		Host.Quit();
	}
}
