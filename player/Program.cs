using System;

/// <summary>
/// The start: builds the game's scene in the data folder and runs one typed command a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		GameScene scene = GameScene.Build(args.Length > 0 ? args[0] : "playerdata");
		string line;
		while ((line = Console.ReadLine()) != null && scene.Run(line))
		{
		}
		if (line == null)
		{
			scene.Run("quit");
		}
		scene.Dispose();
		return 0;
	}
}
