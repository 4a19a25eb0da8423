// The game's start: does the Unity engine's part with the stand-in in stubs/. It builds the two scenes as
// the editor would have laid them out, loads "main_menu", then plays from typed commands, one a line, and
// after each prints the screen as last drawn and what was heard, opened or loaded since.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Shared height of every ball, of the laal parent and of each pocket, so they all sit in one
	/// plane.
	/// </summary>
	const float Y = -1.535591f;

	/// <summary>
	/// A failing command, such as a bad number or a name with no object, prints "! " and its
	/// message, and play goes on; its answer is lost, and any events it caused wait for the next
	/// answer.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Console.Write(Run(line)); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
	}

	/// <summary>
	/// The tests call this to restart. Scenes are registered before the load that calls them by
	/// name, and events are cleared so the menu's own load is not reported.
	/// </summary>
	public static void Start()
	{
		Engine.scenes["main_menu"] = MainMenu;
		Engine.scenes["Play"] = Play;
		Engine.quit = false;
		Engine.Load("main_menu");
		Engine.events.Clear();
	}

	static void MainMenu()
	{
		GameObject menu = new GameObject("main_menu");
		menu.AddComponent<AudioSource>();
		Fill(menu.AddComponent<main_menu>());
	}

	static void Play()
	{
		PhysicMaterial metal = new PhysicMaterial { name = "metal" };
		GameObject cam = Make("camera", -34.3f, 5, 6.15f);
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = new Vector3(20, 90, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		Controller c = Fill(cam.AddComponent<Controller>());
		c.metal = metal;
		c.top_cam = Make("top_cam", -6.5f, 45, 6.15f);
		c.top_cam.transform.eulerAngles = new Vector3(90, 90, 0);
		c.danda = Make("danda", -34.3f, -0.8254167f, 6.15f);
		c.danda.AddComponent<Rigidbody>();
		c.laal = Make("laal", 7.1f, Y, 6.15f);
		// Ten reds in rows 0 to 3: row r holds r+1 balls, sits 0.63 further in x and is centred on
		// z 6.15, so row 1 puts red2 at z 5.785 and red3 at 6.515. All of them are children of
		// laal.
		for (int row = 0, n = 1; row < 4; row++)
			for (int i = 0; i <= row; i++, n++)
				Ball("red" + n, 7.1f + 0.63f * row, 6.15f + 0.73f * (i - row / 2f), metal).transform.parent = c.laal.transform;
		// Prefabs leave the scene list, so they get no frames and Named cannot find them; the
		// tests use copies named with "(Clone)". Only manna's prefab carries the ball script.
		c.ball_pre = Prefab(Ball("manna", -22.3f, 6.15f, metal));
		c.ball_pre.AddComponent<ball>();
		c.yellow_pre = Prefab(Ball("yellow", -20.3f, 2.15f, metal));
		c.green_pre = Prefab(Ball("green", -20.3f, 10.15f, metal));
		c.brown_pre = Prefab(Ball("brown", -20.3f, 6.15f, metal));
		c.blue_pre = Prefab(Ball("blue", -5.9f, 6.15f, metal));
		c.pink_pre = Prefab(Ball("pink", 6.3f, 6.15f, metal));
		c.black_pre = Prefab(Ball("black", 14.1f, 6.15f, metal));
		// Six trigger pockets, three along x on each of two z edges.
		foreach (float x in new[] { -30.3f, -5.9f, 18.5f })
			foreach (float z in new[] { -6.05f, 18.35f })
			{
				SphereCollider hole = Make("pocket", x, Y, z).AddComponent<SphereCollider>();
				hole.isTrigger = true;
				hole.gameObject.AddComponent<pocket>();
			}
		c.lr = Make("lr", 0, 0, 0).AddComponent<LineRenderer>();
		GameObject music = Make("music", 0, 0, 0);
		music.AddComponent<AudioSource>();
		Fill(music.AddComponent<music>());
	}

	static GameObject Make(string name, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Ball(string name, float x, float z, PhysicMaterial metal)
	{
		GameObject g = Make(name, x, Y, z);
		g.AddComponent<Rigidbody>();
		SphereCollider s = g.AddComponent<SphereCollider>();
		s.radius = 0.36f;
		s.material = metal;
		return g;
	}

	static GameObject Prefab(GameObject g)
	{
		GameObject.scene.Remove(g);
		return g;
	}

	// blank art and sounds, each named after its field, as the inspector would have filled them
	static T Fill<T>(T script)
	{
		// Each public instance field of these types gets an object named after the field, so
		// output reads "texture splash" or "play bg_music". A Texture[] field must already hold
		// its array, since only its elements are replaced, named as in flags[4].
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle { name = f.Name });
			if (f.FieldType == typeof(Texture)) f.SetValue(script, new Texture { name = f.Name });
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
			if (f.FieldType == typeof(Texture[]))
			{
				Texture[] all = (Texture[])f.GetValue(script);
				for (int i = 0; i < all.Length; i++) all[i] = new Texture { name = f.Name + "[" + i + "]" };
			}
		}
		return script;
	}

	public static string Run(string command)
	{
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The invariant culture makes "0.5" parse on any locale; a missing word throws.
		Func<int, float> n = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		string said = "";
		switch (w.Length == 0 ? "" : w[0])
		{
			// 50 frames a second, rounded: wait 0.5 runs 25 frames and wait 1.9 runs 95.
			case "wait": Frames((int)Math.Round(n(1) * 50)); break;
			case "tap": Finger(n(1), n(2), 0, 0, 0, 0); break;
			case "hold": Finger(n(1), n(2), 0, 0, 0, (int)Math.Round(n(3) * 50)); break;
			case "drag": Finger(n(1), n(2), n(3), n(4), (int)n(5), 0); break;
			case "type":
				// Keeps the text after "type", inner spaces included, for the next TextField drawn
				// in the one frame.
				GUI.typed = command.Trim().Substring(4).Trim();
				Frames(1);
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(w[1]);
				Frames(1);
				Input.keyDown = KeyCode.None;
				break;
			case "collide":
				Collide(Named(w[1]), Named(w[2]));
				Frames(1);
				break;
			case "pocket":
				GameObject.scene.Find(g => g.GetComponent<pocket>() != null).SendMessage("OnTriggerEnter", Named(w[1]).GetComponent<Collider>());
				Frames(1);
				break;
			case "rest":
				foreach (Rigidbody body in UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody))) body.velocity = Vector3.zero;
				Frames(1);
				break;
			case "look": said = Look(Named(w[1])); break;
			default: said = "commands: wait S, tap X Y, hold X Y S, drag X Y DX DY FRAMES, type TEXT, key NAME, collide A B, pocket NAME, rest, look NAME\n"; break;
		}
		// The answer is the last frame's drawing, then every event since the previous answer, then
		// a blank line; look runs no frame, so it repeats the drawing.
		said += string.Concat(Engine.drawn.Select(d => "  " + d + "\n")) + string.Concat(Engine.events.Select(e => "* " + e + "\n")) + "\n";
		Engine.events.Clear();
		return said;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	// x, y and the moves on the screen with y down; the engine sees y up
	static void Finger(float x, float y, float dx, float dy, int moves, int stills)
	{
		// A press spans moves + stills + 3 frames: Began, each move, each still, Ended, then one
		// frame without a touch. At height 800, tap 628 287 touches (628, 513).
		Vector2 at = new Vector2(x, Screen.height - y);
		Touch(TouchPhase.Began, at, new Vector2(0, 0));
		for (int i = 0; i < moves; i++)
		{
			at = new Vector2(at.x + dx, at.y - dy);
			Touch(TouchPhase.Moved, at, new Vector2(dx, -dy));
		}
		for (int i = 0; i < stills; i++) Touch(TouchPhase.Stationary, at, new Vector2(0, 0));
		Touch(TouchPhase.Ended, at, new Vector2(0, 0));
		// Without this, the Ended touch would stay in Input through later frames and keep pressing
		// buttons.
		Input.touches = new Touch[0];
		Frames(1);
	}

	static void Touch(TouchPhase phase, Vector2 at, Vector2 delta)
	{
		Input.touches = new[] { new Touch { phase = phase, position = at, deltaPosition = delta } };
		Frames(1);
	}

	static GameObject Named(string name)
	{
		return GameObject.scene.Find(g => g.name == name);
	}

	// the moving one passes its velocity on, then each is told of the other
	static void Collide(GameObject a, GameObject b)
	{
		// The faster body hands all of its velocity to the other and stops: for collide danda
		// manna(Clone), danda stops and the resting manna(Clone) moves. Both objects need a
		// Rigidbody.
		Rigidbody from = a.rigidbody, to = b.rigidbody;
		if (to.velocity.magnitude > from.velocity.magnitude) (from, to) = (to, from);
		to.velocity = from.velocity;
		from.velocity = Vector3.zero;
		a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
		b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
	}

	static string Look(GameObject g)
	{
		// Frozen shows only for FreezeAll; bounce shows at most two decimals, as in 0.93.
		string s = g.name + (g.active ? "" : " hidden") + " at " + g.transform.position + " turned " + g.transform.eulerAngles;
		Rigidbody body = g.rigidbody;
		if (body != null) s += " moving " + body.velocity + (body.constraints == RigidbodyConstraints.FreezeAll ? " frozen" : "");
		Collider c = g.GetComponent<Collider>();
		if (c != null && c.material != null) s += " bounce " + c.material.bounciness.ToString("0.##");
		LineRenderer line = g.GetComponent<LineRenderer>();
		if (line != null) s += " line " + string.Join(" ", line.points);
		return s + "\n";
	}
}
