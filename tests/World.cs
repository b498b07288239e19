using System;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The engine and the game's singletons are global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the start: the game's scene built by the player's GameScene on its own data
/// folder, with its own server stand-in (the engine seeds Random afresh on each start: a test that
/// needs fixed numbers sets Random.seed). Runs typed commands and keeps everything the run printed.
/// </summary>
public sealed class World : IDisposable
{
	public readonly string Folder;
	public readonly GameScene Scene;
	readonly StringBuilder _text = new StringBuilder();
	readonly TextWriter _out;
	bool _restarting;

	public World(string folder = null, string experiments = null)
	{
		Folder = folder ?? Path.Combine(Path.GetTempPath(), "duel-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Folder);
		if (experiments != null)
		{
			File.WriteAllText(Path.Combine(Folder, "experiments.json"), experiments);
		}
		_out = TextWriter.Synchronized(new StringWriter(_text));
		Engine.Log = _out.WriteLine;
		Scene = GameScene.Build(Folder);
		Scene.Out = _out;
	}

	/// <summary>
	/// Runs command lines as a person types them.
	/// </summary>
	public World Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Scene.Run(line);
		}
		return this;
	}

	/// <summary>
	/// Boots to the main menu.
	/// </summary>
	public World Start()
	{
		Run("wait 2");
		Assert.Equal("MainMenu", Screen);
		return this;
	}

	/// <summary>
	/// Runs frames (at most that many seconds of game time, letting real time pass for the
	/// server's replies) until the condition holds; then returns whether it does.
	/// </summary>
	public bool Until(Func<bool> condition, float seconds = 10f)
	{
		for (float t = 0f; t < seconds && !condition(); t += Engine.FrameStep)
		{
			Scene.Frame();
			System.Threading.Thread.Sleep(1);
		}
		return condition();
	}

	/// <summary>
	/// Waits for the label, then taps (player 1 or 2) as a person would.
	/// </summary>
	public World TapOn(string label, int player = 1)
	{
		Assert.True(Until(() => Label(label) != null), label + " never showed");
		Scene.Tap(player);
		return this;
	}

	public string Text
	{
		get { lock (_out) { return _text.ToString(); } }
	}

	public string Screen
	{
		get { return Scene.CurrentScreen; }
	}

	public string Label(string name)
	{
		return Scene.LabelText(name);
	}

	public PlayerProgress Progress
	{
		get { return PlayerProgress.Instance; }
	}

	/// <summary>
	/// SaveGame.json as the game reads it back: unscrambled JSON.
	/// </summary>
	public JsonElement Saved
	{
		get
		{
			string raw = File.ReadAllText(Path.Combine(Folder, "SaveGame.json")).Trim();
			return JsonDocument.Parse(new SimpleScrambler(23).Unscramble(raw)).RootElement;
		}
	}

	public JsonElement SavedProgress
	{
		get { return Saved.GetProperty("_PlayerProgress"); }
	}

	/// <summary>
	/// Quits and starts the program again on the same data folder (after doing something to the
	/// folder meanwhile, if asked).
	/// </summary>
	public World Restart(Action<string> meanwhile = null)
	{
		Run("quit");
		_restarting = true;
		Dispose();
		if (meanwhile != null)
		{
			meanwhile(Folder);
		}
		return new World(Folder);
	}

	public void Dispose()
	{
		Scene.Dispose();
		Engine.Log = null;
		if (!_restarting)
		{
			try
			{
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
