// Stand-in for the Unity engine's player loop, time, scenes, settings, input and GUI. The host in
// example/ registers the scenes, feeds the finger and keys, and runs Frame(): one frame is 1/50 s of
// game time. What was drawn in the last frame and what was heard or opened since are kept for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> drawn = new List<string>(), events = new List<string>();
		public static bool quit;
		internal static List<Object> destroyed = new List<Object>();
		internal static string level;
		static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

		public static void Load(string name)
		{
			GameObject.scene.Clear();
			waiting.Clear();
			Application.loadedLevelName = name;
			scenes[name]();
			events.Add("scene " + name);
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Each(b => { if (!b.started) { b.started = true; b.Call("Start", null); } });
			Each(b => b.Call("FixedUpdate", null));
			Each(b => b.Call("Update", null));
			foreach (var w in waiting.ToArray())
				if (Time.time >= w.at - 0.001f)
				{
					waiting.Remove(w);
					Run(w.routine);
				}
			drawn.Clear();
			GUI.used = false;
			Each(b => b.Call("OnGUI", null));
			foreach (Object o in destroyed)
			{
				GameObject g = o as GameObject;
				if (g != null)
				{
					g.transform.parent = null;
					GameObject.scene.Remove(g);
				}
				else ((Component)o).gameObject.components.Remove((Component)o);
			}
			destroyed.Clear();
			if (level != null)
			{
				string name = level;
				level = null;
				Load(name);
			}
		}

		static void Each(Action<MonoBehaviour> call)
		{
			foreach (GameObject g in GameObject.scene.ToArray())
				if (g.active)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) call((MonoBehaviour)c);
		}

		// a coroutine runs to its next yield, then waits in game time
		internal static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds w = routine.Current as WaitForSeconds;
				waiting.Add((routine, Time.time + (w == null ? 0 : w.seconds)));
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1, time;
		/// <summary>
		/// Each frame is a fixed 1/50 s times timeScale here, unlike Unity, where deltaTime follows
		/// the real length of the frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 50; } }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Application
	{
		public static string loadedLevelName;

		// the scene is replaced at the end of the frame
		public static void LoadLevel(string name) { Engine.level = name; }
		public static void OpenURL(string url) { Engine.events.Add("open " + url); }

		public static void Quit()
		{
			Engine.events.Add("quit");
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	// kept in a plain file, one "key<TAB>value" a line
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "snooker.prefs");
		static Dictionary<string, string> prefs;
		static string read;

		static Dictionary<string, string> Prefs()
		{
			if (read != path)
			{
				read = path;
				prefs = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] kv = line.Split('\t', 2);
						prefs[kv[0]] = kv[1];
					}
			}
			return prefs;
		}

		static void Set(string key, string value)
		{
			Prefs()[key] = value;
			// Each set rewrites the whole file at once, unlike Unity, which keeps changes in
			// memory until PlayerPrefs.Save or quit.
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key)
		{
			string value;
			return Prefs().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Prefs().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	// one finger, set by the host for each frame; positions with y up
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public enum TextAnchor { UpperLeft, UpperRight }
	public enum EventType { Repaint }

	public class GUIStyle
	{
		public string name;
		public TextAnchor alignment;
	}

	public class Texture : Object
	{
		/// <summary>
		/// Every texture is 256 by 256 here, unlike Unity, where the size comes from the image.
		/// </summary>
		public int width = 256, height = 256;
	}

	// OnGUI runs once a frame, as a repaint
	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix;
		public static string typed;
		internal static bool used;

		// the finger is on r, a rect in GUI space (y down) scaled by matrix
		static bool Over(Rect r)
		{
			if (Input.touchCount == 0) return false;
			float x = Input.touches[0].position.x, y = Screen.height - Input.touches[0].position.y;
			float left = matrix.position.x + r.x * matrix.scale.x, top = matrix.position.y + r.y * matrix.scale.y;
			return x >= left && x <= left + r.width * matrix.scale.x && y >= top && y <= top + r.height * matrix.scale.y;
		}

		// true in the frame the finger lifts on it; the first such control takes the tap
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add("button " + style.name + " " + position);
			if (used || !Over(position) || Input.touches[0].phase != TouchPhase.Ended) return false;
			return used = true;
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add("button " + style.name + " " + position);
			return Over(position) && Input.touches[0].phase != TouchPhase.Ended;
		}

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (typed != null) text = typed;
			typed = null;
			Engine.drawn.Add("field " + text);
			return text;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.drawn.Add("label " + text); }
		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add("texture " + image.name + " " + position); }
	}
}
