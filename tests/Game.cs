using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests play one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game through the start, in a data folder of its own.</summary>
public abstract class Game : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "nails-test-" + Guid.NewGuid().ToString("N"));
	protected Player player;

	protected Game()
	{
		FB.Logout();
		player = new Player(data);
		Restart();
	}

	/// <summary>Quits and starts the game again on the same data.</summary>
	protected void Restart()
	{
		player.Quit();
		Parser.isFirstStart = true;
		lock (Debug.lines) Debug.lines.Clear();
		player.Start();
	}

	protected void Play(params string[] commands)
	{
		foreach (string c in commands)
			player.Do(c);
	}

	protected bool Logged(string text)
	{
		lock (Debug.lines) return Debug.lines.Any(l => l.Contains(text));
	}

	protected static bool OnScreen(string name)
	{
		return Player.Look().Any(g => g.name == name);
	}

	/// <summary>From the menu into the design scene with a new hand, the skin card shown.</summary>
	protected void NewDesign()
	{
		Play("tap LogInNO", "tap Dugme New", "wait 3");
	}

	public void Dispose()
	{
		player.Quit();
		try { Directory.Delete(data, true); } catch (IOException) { }
	}
}
