// Plain stand-in for the game engine (Unity) that the scripts run on: objects, components, the messages the
// engine sends them by name, one frame step and a plain physics pass. It is not the engine and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// True for any non-null reference; Unity's operator is also false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public static T FindObjectOfType<T>() where T : Component
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted; Unity throws when set to a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.syncTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.sync(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Engine.sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.step(c);
			return c;
		}
		public void Invoke(string methodName, float time)
		{
			StartCoroutine(invokeLater(methodName, time));
		}
		IEnumerator invokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.send(this, methodName);
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// localPosition is kept, so the world position moves with the new parent; Unity's
				// parent setter keeps the world position instead.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				Engine.syncTree(gameObject);
			}
		}
		public Vector3 position
		{
			// No scale is applied; Unity's world position also includes the parents' scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	/// <summary>
	/// What the engine does between the scripts: the messages it sends by name, and the frame.
	/// </summary>
	public static class Engine
	{
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static double clock;
		static int frame;

		/// <summary>Calls the named method of the script, private or inherited, if it has one.</summary>
		internal static void send(MonoBehaviour target, string message, params object[] args)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				if (m != null)
				{
					m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}

		static void sendAll(GameObject target, string message, object arg)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				send(b, message, arg);
		}

		/// <summary>Awake once the object is first active; OnEnable / OnDisable when the script goes live or stops.</summary>
		internal static void sync(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				send(b, "Awake");
			}
			bool live = active && b.enabled;
			if (live == b.live) return;
			b.live = live;
			send(b, live ? "OnEnable" : "OnDisable");
		}

		internal static void syncTree(GameObject g)
		{
			foreach (Component c in g.components.ToList()) sync(c);
			foreach (Transform child in g.transform) syncTree(child.gameObject);
		}

		/// <summary>Runs one coroutine on to its next yield.</summary>
		internal static void step(Coroutine c)
		{
			coroutines.Remove(c);
			if (!c.routine.MoveNext()) return;
			c.wakeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
			c.frame = frame;
			coroutines.Add(c);
		}

		/// <summary>
		/// One frame: time moves on by deltaTime, new scripts Start, the physics pass sends trigger and
		/// collision messages, live scripts Update, then due coroutines and Invokes run.
		/// </summary>
		public static void Tick(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)clock;
			List<MonoBehaviour> live = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started && b.live))
			{
				b.started = true;
				send(b, "Start");
			}
			// Physics runs exactly once per Tick, here; Unity steps physics in fixed-time steps,
			// which may be several or none in a frame.
			physics();
			foreach (MonoBehaviour b in live.Where(b => b.live)) send(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (c.frame < frame && c.wakeAt <= Time.time) step(c);
			}
		}

		/// <summary>Box colliders as axis-aligned boxes: enter and exit messages when an overlap starts or ends.</summary>
		static void physics()
		{
			List<Collider> colliders = Object.FindObjectsOfType<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
			foreach (var pair in now.Where(p => !touching.Contains(p))) contact(pair.Item1, pair.Item2, "Enter");
			foreach (var pair in touching.Where(p => !now.Contains(p))) contact(pair.Item1, pair.Item2, "Exit");
			touching = now;
		}

		static void contact(Collider a, Collider b, string phase)
		{
			// Any pair of touching boxes gets messages; Unity sends trigger and collision messages
			// only when one of the pair has a Rigidbody.
			if (a.isTrigger || b.isTrigger)
			{
				sendAll(a.gameObject, "OnTrigger" + phase, b);
				sendAll(b.gameObject, "OnTrigger" + phase, a);
			}
			else
			{
				sendAll(a.gameObject, "OnCollision" + phase, new Collision(b));
				sendAll(b.gameObject, "OnCollision" + phase, new Collision(a));
			}
		}

		/// <summary>Unloads every object (their scripts get OnDisable) and sets the clock back, as a new run of the game.</summary>
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToList()) g.SetActive(false);
			GameObject.all.Clear();
			coroutines.Clear();
			touching.Clear();
			clock = 0;
			Time.time = Time.deltaTime = 0;
		}
	}
}
