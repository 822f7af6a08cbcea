using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The engine's part: builds the scenes, runs frames and turns typed commands into touches,
	/// keys and keyboard text. Debug.Log goes to standard output.
	/// </summary>
	public class Player
	{
		public Player(string dataFolder, int width = 480, int height = 320)
		{
			Screen.width = width;
			Screen.height = height;
			Application.persistentDataPath = dataFolder;
		}

		/// <summary>Starts the game from the main menu, as a new run of the application.</summary>
		public void Start()
		{
			Engine.Reset();
			TimeServer.Register();
			Engine.RegisterScene(0, Scene0.Build);
			Engine.RegisterScene(1, Scene1.Build);
			Engine.LoadScene(0);
			Engine.Frame();
		}

		/// <summary>Runs one command line; false for quit.</summary>
		public bool Do(string line)
		{
			string[] p = line.Trim().Split(' ');
			string rest = line.Trim().Length > p[0].Length ? line.Trim().Substring(p[0].Length + 1) : "";
			switch (p[0])
			{
				case "tap": Tap(rest); break;
				case "drag":
					float[] f = p.Skip(p.Length - 4).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
					Drag(string.Join(" ", p.Skip(1).Take(p.Length - 5)), f[0], f[1], f[2], f[3]);
					break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
				case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "type": Keyboard().text = rest; Engine.Run(0.3f); break;
				case "done": Keyboard().done = true; Engine.Run(0.3f); break;
				case "pause": Engine.Pause(true); Engine.Frame(); break;
				case "resume": Engine.Pause(false); Engine.Run(0.3f); break;
				case "look": Console.WriteLine("scene " + Engine.LoadedScene + ": " + string.Join(", ", Look().Select(t => "\"" + t.name + "\""))); break;
				case "quit": Quit(); return false;
				case "": break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
			return true;
		}

		public void Quit()
		{
			PlayerPrefs.Save();
		}

		static TouchScreenKeyboard Keyboard()
		{
			return TouchScreenKeyboard.current ?? new TouchScreenKeyboard();
		}

		public void Tap(string name)
		{
			Press(ScreenPoint(name, 0.5f, 0.5f, out _));
		}

		/// <summary>A tap on that very object, where several share its name.</summary>
		public void Tap(GameObject g)
		{
			Press(Through(g, 0.5f, 0.5f, out _));
		}

		void Press(Vector3? at)
		{
			if (at == null) return;
			Input.SetMouse(at.Value, true);
			Engine.Frame();
			Input.SetMouse(at.Value, false);
			Engine.Frame();
			Engine.Run(0.3f);
		}

		/// <summary>A press at (x1, y1) of the object's box on screen, a move to (x2, y2) of the same box, a release.</summary>
		public void Drag(string name, float x1, float y1, float x2, float y2)
		{
			Vector2 size;
			Vector3? a = ScreenPoint(name, x1, y1, out size);
			if (a == null) return;
			Vector3 b = a.Value + new Vector3((x2 - x1) * size.x, (y2 - y1) * size.y, 0);
			Input.SetMouse(a.Value, true);
			Engine.Frame();
			for (int i = 1; i <= 10; i++)
			{
				Input.SetMouse(Vector3.Lerp(a.Value, b, i / 10f), true);
				Engine.Frame();
			}
			Input.SetMouse(b, false);
			Engine.Frame();
			Engine.Run(0.3f);
		}

		public void Key(KeyCode key)
		{
			Input.SetKey(key, true);
			Engine.Frame();
			Input.SetKey(key, false);
			Engine.Frame();
			Engine.Run(0.3f);
		}

		/// <summary>The tappable objects on screen, each through the camera that sees it first.</summary>
		public static List<GameObject> Look()
		{
			return Tappable().Where(g => Through(g, 0.5f, 0.5f, out _) != null).ToList();
		}

		static IEnumerable<GameObject> Tappable()
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).Select(c => c.gameObject).Distinct();
		}

		Vector3? ScreenPoint(string name, float x, float y, out Vector2 size)
		{
			size = new Vector2(0, 0);
			List<GameObject> named = Tappable().Where(g => g.name == name).ToList();
			foreach (GameObject g in named)
			{
				Vector3? p = Through(g, x, y, out size);
				if (p != null) return p;
			}
			Console.WriteLine(named.Count == 0 ? "no \"" + name + "\" here" : "\"" + name + "\" is not on screen");
			return null;
		}

		/// <summary>
		/// The screen point at (x, y) of the object's box, through the first camera whose ray there
		/// reaches it before anything else on its layer; null when none does. size is the box's on screen.
		/// </summary>
		static Vector3? Through(GameObject g, float x, float y, out Vector2 size)
		{
			size = new Vector2(0, 0);
			Bounds b = g.collider.bounds;
			foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled))
			{
				List<Vector3> corners = new List<Vector3>();
				for (int i = 0; i < 8; i++)
					corners.Add(cam.WorldToScreenPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z)));
				if (corners.Any(c => c.z <= 0)) continue;
				float minX = corners.Min(c => c.x), maxX = corners.Max(c => c.x), minY = corners.Min(c => c.y), maxY = corners.Max(c => c.y);
				if (maxX - minX < 2 || maxY - minY < 2) continue;
				size = new Vector2(maxX - minX, maxY - minY);
				Vector3 p = new Vector3(minX + (maxX - minX) * Mathf.Clamp(x, 0.02f, 0.98f), minY + (maxY - minY) * Mathf.Clamp(y, 0.02f, 0.98f), 0);
				if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(p), out hit, 500, 1 << g.layer) && hit.collider.gameObject == g)
					return p;
			}
			return null;
		}
	}

	static class Program
	{
		static int Main(string[] args)
		{
			string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
			int width = 480, height = 320;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--data": data = args[i + 1]; break;
					case "--width": width = int.Parse(args[i + 1]); break;
					case "--height": height = int.Parse(args[i + 1]); break;
					case "--fb-user": FB.AccountId = args[i + 1]; break;
				}
			}
			Player player = new Player(data, width, height);
			player.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!player.Do(line))
					return 0;
			player.Quit();
			return 0;
		}
	}
}
