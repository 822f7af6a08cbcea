/*
 * Builds scene objects and clips through short, chainable calls. B, T and MeshObject start from O
 * and add a box collider with a blank sprite, a text mesh, or a mesh. The clip helpers return the
 * clip they were given, so events and curves chain before A attaches it. Pop, Move, Shows and
 * Hides key time 0 and the clip's length, so the length given to C sets how long each change
 * takes.
 */
using UnityEngine;

namespace Host
{
	/// <summary>Helpers that put the scenes' objects together: blank art, colliders, clips.</summary>
	static class Build
	{
		public static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, int layer = 0)
		{
			GameObject g = new GameObject(name);
			g.layer = layer;
			if (parent != null)
				g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		/// <summary>A tappable object: a box the size of its blank sprite.</summary>
		public static GameObject B(string name, GameObject parent, float x, float y, float z = 0, float w = 1, float h = 1, int layer = 0)
		{
			GameObject g = O(name, parent, x, y, z, layer);
			// The box is 0.2 deep and w by h in local units, so B(..., 3, 1.2) takes taps over a 3
			// by 1.2 area.
			g.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.2f);
			g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
			return g;
		}

		public static GameObject T(string name, GameObject parent, float x = 0, float y = 0, float z = -0.05f)
		{
			GameObject g = O(name, parent, x, y, z);
			g.AddComponent<MeshRenderer>();
			g.AddComponent<TextMesh>();
			return g;
		}

		public static T Add<T>(this GameObject g) where T : Component, new()
		{
			return g.AddComponent<T>();
		}

		public static Animation A(this GameObject g, params AnimationClip[] clips)
		{
			Animation a = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
			foreach (AnimationClip c in clips)
				a.AddClip(c);
			return a;
		}

		public static AnimationClip C(string name, float length = 0.5f)
		{
			return new AnimationClip(name, length);
		}

		/// <summary>StartEvent at the first frame and EndEvent at the last, as the Anim* scripts expect.</summary>
		public static AnimationClip Ends(this AnimationClip c, string start = "StartEvent", string end = "EndEvent")
		{
			// The end event sits at the clip's own length; for the default 0.5 clip the two events
			// fall at 0 and 0.5.
			return c.Event(0, start).Event(c.length, end);
		}

		/// <summary>The object at path grows from nothing to full size.</summary>
		public static AnimationClip Pop(this AnimationClip c, string path = "")
		{
			foreach (string axis in new[] { "x", "y", "z" })
				c.Curve(path, "localScale." + axis, 0, 0.001f, c.length, 1);
			return c;
		}

		public static AnimationClip Move(this AnimationClip c, string path, string axis, float from, float to)
		{
			return c.Curve(path, "localPosition." + axis, 0, from, c.length, to);
		}

		public static AnimationClip Shows(this AnimationClip c, string path)
		{
			return c.Curve(path, "renderer.enabled", 0, 0, c.length, 1);
		}

		public static AnimationClip Hides(this AnimationClip c, string path)
		{
			return c.Curve(path, "renderer.enabled", 0, 1, c.length, 0);
		}

		public static void Hidden(this GameObject g)
		{
			// 0.001 is the scale Pop starts from, and it shrinks the box so far that
			// Player.Through drops it under its 2-pixel minimum, so a hidden object cannot be
			// tapped.
			g.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		}

		public static Camera Kamera(GameObject g, bool orthographic)
		{
			Camera c = g.AddComponent<Camera>();
			c.orthographic = orthographic;
			// Size 5 shows 10 units of height; at the default 480 by 320 screen that is 15 units
			// of width.
			c.orthographicSize = 5;
			return c;
		}

		/// <summary>A flat quad facing the camera, w by h, centred at (cx, cy), with texture coordinates.</summary>
		public static Mesh Quad(string name, float cx, float cy, float w, float h)
		{
			Mesh m = new Mesh { name = name };
			m.vertices = new[] { new Vector3(cx - w / 2, cy - h / 2, 0), new Vector3(cx + w / 2, cy - h / 2, 0), new Vector3(cx + w / 2, cy + h / 2, 0), new Vector3(cx - w / 2, cy + h / 2, 0) };
			m.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
			// Vertices run bottom-left, bottom-right, top-right, top-left, and both triangles wind
			// clockwise seen from negative z; Quad(0.1, 1.24, 0.8, 1.1) spans x -0.3 to 0.5.
			m.triangles = new[] { 0, 2, 1, 0, 3, 2 };
			return m;
		}

		public static GameObject MeshObject(string name, GameObject parent, Mesh mesh, float x = 0, float y = 0, float z = 0)
		{
			GameObject g = O(name, parent, x, y, z);
			g.AddComponent<MeshFilter>().mesh = mesh;
			g.AddComponent<MeshRenderer>();
			return g;
		}
	}
}
