// The example: plays the Unity player's part for Under Heroes. It builds the scene, runs the frames
// and reads a player's commands from standard input, one a line (see Player.Execute).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Player player = new Player(args.Length > 0 ? args[0] : "UnderHeroes.prefs", Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!player.Execute(line))
				break;
		}
		return 0;
	}
}
