// Stand-in for the Unity engine: objects, game objects and components, written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, so lazily made singletons are made again.
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

		/// <summary>
		/// Only a GameObject is accepted, while Unity also takes a component and keeps its object;
		/// here just this object is marked, and scene loads check the root's mark.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

		// Copies a game object tree; references inside the copy that point into the tree point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy(map, null);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localEulerAngles = rotation.eulerAngles;
			foreach (Object clone in map.Values)
				if (clone is Component c) Remap(c, map);
			foreach (Object clone in map.Values)
				if (clone is MonoBehaviour m) Host.Send(m, "Awake");
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
				}
		}
	}

	public class GameObject : Object
	{
		internal bool persistent, inScene = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable message is sent.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// Awake runs at once, or after the scene's builder when the host is building a scene.
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m)
			{
				// During a scene build Awake waits until the builder has finished, so fields set
				// after AddComponent are already in place.
				if (Host.loading) Host.awaking.Add(m);
				else Host.Send(m, "Awake");
			}
			return c;
		}

		// Finds an active object by name, as the engine does.
		public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(name) { active = active };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components)
				if (c != transform) go.components.Add((Component)(map[c] = c.Clone(go)));
			foreach (Transform child in transform.children) child.gameObject.Copy(map, go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component Clone(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool live => !destroyed && enabled && gameObject.inScene && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine { public IEnumerator body; public float wake; }
		class Repeat { public string method; public float next, rate; }

		internal bool started;
		List<Routine> routines = new List<Routine>();
		List<Repeat> repeats = new List<Repeat>();

		// Runs the routine to its first yield; the host resumes it each frame once its wait is over.
		public void StartCoroutine(IEnumerator routine) => Step(new Routine { body = routine });

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			repeats.Add(new Repeat { method = methodName, next = Time.time + time, rate = repeatRate });

		void Step(Routine r)
		{
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			// null waits one frame; WaitForSeconds waits its time.
			r.wake = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
			routines.Add(r);
		}

		internal void Tick()
		{
			foreach (Repeat r in repeats.ToArray())
				if (Time.time >= r.next - 0.0001f)
				{
					r.next += r.rate;
					Host.Send(this, r.method);
				}
			foreach (Routine r in routines.ToArray())
				if (Time.time >= r.wake - 0.0001f) Step(r);
		}

		internal override Component Clone(GameObject owner)
		{
			var m = (MonoBehaviour)base.Clone(owner);
			// A copy starts again with Start, with none of the original's coroutines or repeating
			// calls.
			m.started = false;
			m.routines = new List<Routine>();
			m.repeats = new List<Repeat>();
			return m;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
