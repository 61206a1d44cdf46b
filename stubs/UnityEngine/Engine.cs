// Stand-in for the Unity engine (not Unity itself): the frame loop, messages to scripts, coroutines,
// 2D trigger physics, scene loading and Instantiate. The start fills the scene table and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Scene builders by name, filled by the start; they play the part of Unity's scene files.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static string pendingLevel;
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static bool building;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		/// <summary>Runs build; scripts added meanwhile get Awake only once it is done, all before any Start.</summary>
		public static void Build(Action build)
		{
			building = true;
			build();
			building = false;
			var awake = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (var behaviour in awake)
				Awake(behaviour);
		}

		/// <summary>Destroys every object not kept, then builds the named scene.</summary>
		public static void LoadLevel(string name)
		{
			foreach (var go in objects.ToArray())
				if (!Root(go).kept)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Build(scenes[name]);
		}

		/// <summary>One frame: Start where due, physics, Update, coroutines, tweens, then Destroy and LoadLevel.</summary>
		public static void Frame()
		{
			foreach (var behaviour in Behaviours())
				if (behaviour.awoken && !behaviour.started && behaviour.enabled)
				{
					behaviour.started = true;
					Send(behaviour, "Start", null);
				}
			Physics();
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled)
					Send(behaviour, "Update", null);
			foreach (var routine in routines.ToArray())
			{
				if (routine.owner.destroyed)
					routines.Remove(routine);
				else if ((routine.wait -= Time.deltaTime) <= 0.0001f && !Step(routine))
					routines.Remove(routine);
			}
			LeanTween.Update();
			foreach (var obj in pendingDestroy.ToArray())
				DestroyNow(obj as GameObject ?? ((Component)obj).gameObject);
			pendingDestroy.Clear();
			if (pendingLevel != null)
			{
				var level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		public static void Run(float seconds)
		{
			for (var i = 0; i < Math.Round(seconds * 60); i++)
				Frame();
		}

		/// <summary>Sends a message to every script on an active object, as the engine does with OnApplicationPause.</summary>
		public static void SendToAll(string methodName, object value)
		{
			foreach (var behaviour in Behaviours())
				Send(behaviour, methodName, value);
		}

		/// <summary>Drops every object, even kept ones, every coroutine and tween, and the scene table.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
				DestroyNow(go);
			routines.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			touching.Clear();
			scenes.Clear();
			Resources.table.Clear();
			LeanTween.tweens.Clear();
			Social.localUser = new LocalUser();
			Social.scores.Clear();
		}

		internal static void Send(MonoBehaviour behaviour, string methodName, object value)
		{
			if (behaviour == null || behaviour.destroyed)
				return;
			var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null)
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal static void Added(MonoBehaviour behaviour)
		{
			if (behaviour == null)
				return;
			if (building)
				pendingAwake.Add(behaviour);
			else
				Awake(behaviour);
		}

		static void Awake(MonoBehaviour behaviour)
		{
			if (behaviour.awoken || behaviour.destroyed || !objects.Contains(behaviour.gameObject))
				return;
			behaviour.awoken = true;
			Send(behaviour, "Awake", null);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var component in go.components)
						if (component is MonoBehaviour behaviour)
							list.Add(behaviour);
			return list;
		}

		static GameObject Root(GameObject go)
		{
			return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			go.destroyed = true;
			foreach (var child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (var component in go.components)
				component.destroyed = true;
			objects.Remove(go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			if (Step(routine))
				routines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
				return false;
			var wait = routine.steps.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			return true;
		}

		/// <summary>Each enabled trigger that begins to overlap another enabled collider gets OnTriggerEnter2D.</summary>
		static void Physics()
		{
			var colliders = new List<BoxCollider2D>();
			foreach (var go in objects)
				if (go.activeInHierarchy)
					foreach (var component in go.components)
						if (component is BoxCollider2D box && box.enabled)
							colliders.Add(box);
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			foreach (var trigger in colliders)
				if (trigger.isTrigger)
					foreach (var other in colliders)
						if (other != trigger && Overlap(trigger, other))
						{
							now.Add((trigger, other));
							if (!touching.Contains((trigger, other)))
								entered.Add((trigger, other));
						}
			touching = now;
			foreach (var (trigger, other) in entered)
				trigger.gameObject.SendMessage("OnTriggerEnter2D", other);
		}

		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			var pa = a.transform.position;
			var pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
		}

		/// <summary>
		/// Copies the object and its children: each component is made with its own constructor, then
		/// gets the original's public fields and the engine's own state; references into the
		/// original's hierarchy point at the copy's.
		/// </summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, map);
			foreach (var pair in map)
				if (!(pair.Key is Transform) && pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in map.Values)
				Added(component as MonoBehaviour);
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.local = original.transform.local;
			copy.transform.localAngle = original.transform.localAngle;
			foreach (var component in original.components)
				if (!(component is Transform))
				{
					var made = (Component)Activator.CreateInstance(component.GetType());
					made.gameObject = copy;
					copy.components.Add(made);
					map[component] = made;
				}
			foreach (var child in original.transform.children)
			{
				var childCopy = Clone(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				var engine = type.Namespace == "UnityEngine";
				foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized && (engine || field.IsPublic))
						field.SetValue(to, Map(field.GetValue(from), map));
			}
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj && map.ContainsKey(obj))
				return map[obj];
			if (value is Object[] array)
			{
				var mapped = (Object[])array.Clone();
				for (var i = 0; i < mapped.Length; i++)
					mapped[i] = (Object)Map(mapped[i], map);
				return mapped;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return 1f / 60; }
		}
	}

	public static class Input
	{
		/// <summary>Set by the start: the pointer in pixels, origin at the bottom left.</summary>
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
