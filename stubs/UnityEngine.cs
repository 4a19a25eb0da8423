// Stand-in for the Unity engine (UnityEngine.dll): the objects, components, physics and sound that the
// game's scripts and the host in example/ call. Plain behaviour, no physics simulation: velocities are
// only kept, and the host reports collisions and pockets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject can be copied here, since the cast fails on anything else, and its
		/// children are not copied; Unity copies any Object, and a GameObject with its whole
		/// hierarchy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject g = (GameObject)original;
			GameObject copy = new GameObject(g.name + "(Clone)");
			copy.tag = g.tag;
			copy.transform.position = g.transform.position;
			copy.transform.eulerAngles = g.transform.eulerAngles;
			foreach (Component c in g.components)
			{
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			return copy;
		}

		// at the end of the frame
		public static void Destroy(Object obj) { Engine.destroyed.Add(obj); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in GameObject.scene)
				if (g.active) found.AddRange(g.components.FindAll(c => type.IsInstanceOfType(c)));
			return found.ToArray();
		}
	}

	// A prefab is a GameObject taken out of the scene.
	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		public bool active { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			active = true;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value) { active = value; }

		public static GameObject Find(string name) { return scene.Find(g => g.active && g.name == name); }

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// The options are ignored, so a message that no component handles passes silently; Unity
		/// logs an error for that under RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) c.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }

		internal void Call(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.started = false;
			return b;
		}

		public void StartCoroutine(IEnumerator routine) { Engine.Run(routine); }
		public void StartCoroutine_Auto(IEnumerator routine) { Engine.Run(routine); }
	}

	// Positions are kept in world space; rotations as Euler angles, applied z, then x, then y, as in Unity.
	public class Transform : Component
	{
		/// <summary>
		/// Children keep their own world position here, so moving a parent leaves them behind,
		/// unlike Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		Vector3 euler;
		Transform up;
		List<Transform> children = new List<Transform>();

		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null) up.children.Remove(this);
				up = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return TransformDirection(Vector3.forward); } }

		public Vector3 TransformDirection(Vector3 v)
		{
			double x = euler.x * Math.PI / 180, z = euler.z * Math.PI / 180;
			v = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			v = new Vector3(v.x, (float)(v.y * Math.Cos(x) - v.z * Math.Sin(x)), (float)(v.y * Math.Sin(x) + v.z * Math.Cos(x)));
			return Turn(v, euler.y);
		}

		static Vector3 Turn(Vector3 v, float angle)
		{
			double y = angle * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(y) + v.z * Math.Sin(y)), v.y, (float)(v.z * Math.Cos(y) - v.x * Math.Sin(y)));
		}

		// about the vertical axis, the only one the game turns about
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			position = point + Turn(position - point, angle);
			eulerAngles = new Vector3(euler.x, euler.y + angle, euler.z);
		}
	}

	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		Vector3 v;

		public Vector3 velocity
		{
			get { return constraints == RigidbodyConstraints.FreezeAll ? Vector3.zero : v; }
			set { v = value; }
		}

		/// <summary>
		/// The force is added straight to the velocity, with no mass or time step, unlike Unity's
		/// default force mode.
		/// </summary>
		public void AddForce(float x, float y, float z) { velocity = v + new Vector3(x, y, z); }
	}

	public class PhysicMaterial : Object { public float bounciness; }

	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial material;
	}

	public class SphereCollider : Collider { public float radius = 0.5f; }

	public class Collision { public GameObject gameObject; }

	public struct RaycastHit { public Vector3 point; }

	public static class Physics
	{
		// the nearest sphere collider ahead, not one that holds the origin
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = float.MaxValue;
			foreach (SphereCollider s in Object.FindObjectsOfType(typeof(SphereCollider)))
			{
				Vector3 c = s.transform.position - origin;
				float along = c.x * d.x + c.y * d.y + c.z * d.z, r2 = s.radius * s.radius, c2 = c.magnitude * c.magnitude, miss = c2 - along * along;
				if (c2 <= r2 || miss > r2) continue;
				float t = along - (float)Math.Sqrt(r2 - miss);
				if (t >= 0 && t < nearest)
				{
					nearest = t;
					hitInfo.point = origin + d * t;
				}
			}
			return nearest < float.MaxValue;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.scene.Find(o => o.active && o.tag == "MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
	}

	public class LineRenderer : Component
	{
		public Vector3[] points = new Vector3[2];

		public void SetVertexCount(int count) { Array.Resize(ref points, count); }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < points.Length) points[index] = position;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool loop;
		public AudioClip clip;

		/// <summary>
		/// Play only records an event here, and a null clip throws; Unity just plays nothing.
		/// </summary>
		public void Play() { Engine.events.Add("play " + clip.name); }
		public void Stop() { Engine.events.Add("stop " + clip.name); }
		public void PlayOneShot(AudioClip sound) { Engine.events.Add("sound " + sound.name); }
	}

	public static class Handheld
	{
		public static void StopActivityIndicator() { }
	}
}
