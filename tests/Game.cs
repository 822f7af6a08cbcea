using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

	/// <summary>The scripts' static fields as a new process has them.</summary>
	static readonly List<(FieldInfo field, object value)> statics = typeof(Parser).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

	protected Game()
	{
		FB.Logout();
		FB.LikedPages.Clear();
		FB.Photos.Clear();
		TimeServer.Now = null;
		player = new Player(data);
		Restart();
	}

	/// <summary>Quits and starts the game again on the same data, as a new process.</summary>
	protected void Restart()
	{
		player.Quit();
		foreach (var s in statics)
			s.field.SetValue(null, s.value);
		// A new process reads the saved player at its first use: MyPlayer's static constructor runs again.
		unsafe { ((delegate*<void>)typeof(MyPlayer).TypeInitializer.MethodHandle.GetFunctionPointer())(); }
		DoOnMainThread.ExecuteOnMainThread.Clear();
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
