// Stand-in for the Unity engine (not Unity itself): objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and transforms standing in for Unity's; each GameObject joins Engine's
	/// object list when built. Unlike Unity, Transform has no scale, so a parent never scales a
	/// child's world position.
	/// </summary>
	public class Object
	{
		[NonSerialized]
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Unity also clones a component and returns the copy's matching component; this casts to
		/// GameObject, so passing a component throws InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component as MonoBehaviour);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Calls methodName on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
				Engine.Send(component as MonoBehaviour, methodName, value);
		}

		/// <summary>
		/// Unity reads a name containing '/' as a path through the hierarchy; this compares it
		/// whole with each object's name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		[field: NonSerialized]
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Camera camera
		{
			get { return GetComponent(typeof(Camera)) as Camera; }
		}

		public AudioSource audio
		{
			get { return GetComponent(typeof(AudioSource)) as AudioSource; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	/// <summary>
	/// Position and rotation about z, kept relative to the parent; the world values follow the
	/// parent's position and turn with its rotation.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 local;
		internal float localAngle;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		internal float angle
		{
			get { return localAngle + (parent == null ? 0 : parent.angle); }
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 position
		{
			get { return parent == null ? local : parent.position + Turn(local, parent.angle); }
			set { local = parent == null ? value : Turn(value - parent.position, -parent.angle); }
		}

		public Quaternion rotation
		{
			get { return new Quaternion(angle); }
			set { localAngle = value.angle - (parent == null ? 0 : parent.angle); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var world = position;
				var worldAngle = angle;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
				localAngle = worldAngle - (value == null ? 0 : value.angle);
			}
		}

		static Vector3 Turn(Vector3 v, float degrees)
		{
			var r = degrees * Math.PI / 180;
			var cos = (float)Math.Cos(r);
			var sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken;
		[NonSerialized]
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}
}
