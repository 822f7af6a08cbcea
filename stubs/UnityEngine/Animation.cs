// Stand-in for the Unity engine (UnityEngine): the legacy Animation component with clips (events
// and linear curves on transform values and renderer switches), and the Animator's int parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1;
		internal readonly List<(float time, string function, object parameter)> events = new List<(float, string, object)>();
		internal readonly List<(string path, string property, float[] times, float[] values)> curves = new List<(string, string, float[], float[])>();

		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		/// <summary>The start's side: an event sent to the object when the play passes time.</summary>
		public AnimationClip Event(float time, string function, object parameter = null) { events.Add((time, function, parameter)); return this; }
		/// <summary>The start's side: a linear curve. Property: localPosition.x/y/z, localScale.x/y/z or renderer.enabled.</summary>
		public AnimationClip Curve(string path, string property, params float[] timeValuePairs)
		{
			curves.Add((path, property, timeValuePairs.Where((v, i) => i % 2 == 0).ToArray(), timeValuePairs.Where((v, i) => i % 2 == 1).ToArray()));
			return this;
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool justStarted;
		public float time;
		public float speed = 1;
		public bool enabled;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The start's side: adds a clip.</summary>
		public void AddClip(AnimationClip clip) { states[clip.name] = new AnimationState { clip = clip }; }

		public AnimationState this[string name]
		{
			get
			{
				if (states.TryGetValue(name, out AnimationState s)) return s;
				Debug.Log("Animation: no clip \"" + name + "\" on " + gameObject.name);
				return null;
			}
		}

		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states.Values) if (o != s) o.enabled = false;
			s.enabled = true;
			s.justStarted = true;
			return true;
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s == null) return;
			s.enabled = false;
			s.time = 0;
		}

		public void Sample() { foreach (AnimationState s in states.Values.Where(x => x.enabled)) SampleState(s); }

		/// <summary>
		/// Clips have no wrap mode here: each play runs once and the state is disabled at the end
		/// with its time left there, whereas Unity can loop a clip through its wrapMode.
		/// </summary>
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values.Where(x => x.enabled).ToList())
			{
				if (!s.enabled) continue;
				float t0 = Mathf.Clamp(s.time, 0, s.length);
				if (s.speed == 0) { SampleState(s); s.justStarted = false; continue; }
				float t1 = Mathf.Clamp(t0 + dt * s.speed, 0, s.length);
				bool end = s.speed > 0 ? t1 >= s.length : t1 <= 0;
				bool first = s.justStarted;
				s.justStarted = false;
				s.time = t1;
				SampleState(s);
				if (end) s.enabled = false;
				var due = s.clip.events.Where(e => s.speed > 0
					? (e.time > t0 || (first && e.time >= t0)) && e.time <= t1
					: (e.time < t0 || (first && e.time <= t0)) && e.time >= t1)
					.OrderBy(e => s.speed > 0 ? e.time : -e.time).ToList();
				foreach (var e in due)
				{
					if (destroyed) return;
					gameObject.SendMessage(e.function, e.parameter);
				}
			}
		}

		void SampleState(AnimationState s)
		{
			float t = Mathf.Clamp(s.time, 0, s.length);
			foreach (var c in s.clip.curves)
			{
				Transform target = c.path == "" ? transform : transform.Find(c.path);
				if (target == null) continue;
				float v = Evaluate(c.times, c.values, t);
				switch (c.property)
				{
					case "localPosition.x": target.localPosition.x = v; break;
					case "localPosition.y": target.localPosition.y = v; break;
					case "localPosition.z": target.localPosition.z = v; break;
					case "localScale.x": target.localScale.x = v; break;
					case "localScale.y": target.localScale.y = v; break;
					case "localScale.z": target.localScale.z = v; break;
					case "renderer.enabled": if (target.gameObject.renderer != null) target.gameObject.renderer.enabled = v > 0.5f; break;
				}
			}
		}

		static float Evaluate(float[] times, float[] values, float t)
		{
			if (t <= times[0]) return values[0];
			for (int i = 1; i < times.Length; i++)
				if (t <= times[i]) return values[i - 1] + (values[i] - values[i - 1]) * (t - times[i - 1]) / (times[i] - times[i - 1]);
			return values[values.Length - 1];
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			states = states.Values.ToDictionary(s => s.clip.name, s => new AnimationState { clip = s.clip, time = s.time, speed = s.speed });
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> parameters = new Dictionary<string, int>();
		Dictionary<(string, int), string> transitions = new Dictionary<(string, int), string>();

		/// <summary>The start's side: setting the int parameter to value plays that clip of the object's Animation.</summary>
		public void AddTransition(string parameter, int value, string clip) { transitions[(parameter, value)] = clip; }

		/// <summary>
		/// A mapped value plays its clip on the legacy Animation at once from the start, with no
		/// blend or transition time; Unity's Animator runs its own controller states and needs no
		/// Animation component.
		/// </summary>
		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
			if (transitions.TryGetValue((name, value), out string clip) && animation != null)
			{
				animation[clip].speed = 1;
				animation[clip].time = 0;
				animation.Play(clip);
			}
		}
		public int GetInteger(string name) { return parameters.TryGetValue(name, out int v) ? v : 0; }

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			parameters = new Dictionary<string, int>(parameters);
		}
	}
}
