// Stand-in for the Unity engine: the game objects, components and values that the game's code calls,
// and the engine's frame loop, written for this project because the engine cannot be had here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly List<Component> live = new List<Component>();

		public static implicit operator bool(Object _object)
		{
			// This stub only checks for null, while Unity's operator also gives false for a
			// destroyed object.
			return (object)_object != null;
		}

		public static Object FindObjectOfType(Type _type)
		{
			return live.Find(c => _type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}
	}

	public class GameObject : Object
	{
		public string name;

		public readonly Transform transform = new Transform();

		private readonly List<Component> components = new List<Component>();

		private bool active = true;

		public GameObject(string _name)
		{
			this.name = _name;
			this.transform.gameObject = this;
		}

		public bool activeSelf
		{
			get { return this.active; }
		}

		public bool activeInHierarchy
		{
			get { return this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// As the engine does, Awake runs once the object is active (at once when it already is),
		/// then OnEnable.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			live.Add(component);
			if (this.activeInHierarchy)
			{
				Enable(component);
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in this.components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public void SetActive(bool _value)
		{
			bool wasActive = this.activeInHierarchy;
			this.active = _value;
			if (wasActive != this.activeInHierarchy)
			{
				this.propagate(!wasActive);
			}
		}

		private void propagate(bool _enable)
		{
			foreach (Component component in this.components)
			{
				if (_enable)
				{
					Enable(component);
				}
				else
				{
					Call(component, "OnDisable");
				}
			}
			for (int i = 0; i < this.transform.childCount; i++)
			{
				if (this.transform.GetChild(i).gameObject.activeSelf)
				{
					this.transform.GetChild(i).gameObject.propagate(_enable);
				}
			}
		}

		private static void Enable(Component _component)
		{
			if (!_component.awake)
			{
				_component.awake = true;
				Call(_component, "Awake");
			}
			Call(_component, "OnEnable");
		}

		internal static void Call(Component _component, string _method)
		{
			MethodInfo method = _component.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(_component, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal bool awake;

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return this.gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;

		private Transform mParent;

		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return this.mParent; }
			set
			{
				// This stub only relinks the hierarchy and keeps localPosition, while Unity's
				// parent setter keeps the world position and changes localPosition.
				if (this.mParent != null)
				{
					this.mParent.children.Remove(this);
				}
				this.mParent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount
		{
			get { return this.children.Count; }
		}

		public Transform GetChild(int _index)
		{
			return this.children[_index];
		}

		/// <summary>
		/// A direct child by name, or null.
		/// </summary>
		public Transform Find(string _name)
		{
			// This stub only matches a direct child's name, while Unity's Find also takes a
			// slash-separated path.
			return this.children.Find(c => c.gameObject.name == _name);
		}
	}

	/// <summary>
	/// The engine's frame loop, driven by the host.
	/// </summary>
	public static class Engine
	{
		public static void Frame(float _deltaTime)
		{
			Time.deltaTime = _deltaTime;
			Time.realtimeSinceStartup += _deltaTime;
			foreach (Component component in Object.live.ToArray())
			{
				if (component is MonoBehaviour && component.awake && component.gameObject.activeInHierarchy)
				{
					GameObject.Call(component, "Update");
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;

		/// <summary>
		/// In this stub it advances only by Engine.Frame's delta, not by real clock time as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup;
	}

	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float _x, float _y)
		{
			this.x = _x;
			this.y = _y;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 one = new Vector3(1f, 1f, 1f);

		public float x;

		public float y;

		public float z;

		public Vector3(float _x, float _y, float _z)
		{
			this.x = _x;
			this.y = _y;
			this.z = _z;
		}

		public override string ToString()
		{
			return string.Format("({0}, {1}, {2})", this.x, this.y, this.z);
		}
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float _r, float _g, float _b, float _a)
		{
			this.r = _r;
			this.g = _g;
			this.b = _b;
			this.a = _a;
		}
	}

	public static class Mathf
	{
		public static int Clamp(int _value, int _min, int _max)
		{
			return Math.Clamp(_value, _min, _max);
		}

		public static float Clamp(float _value, float _min, float _max)
		{
			// Math.Clamp throws when _min is greater than _max, while Unity's Mathf.Clamp does not
			// throw.
			return Math.Clamp(_value, _min, _max);
		}

		public static float Abs(float _value)
		{
			return Math.Abs(_value);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// From _min up to, not including, _max.
		/// </summary>
		public static int Range(int _min, int _max)
		{
			return random.Next(_min, _max);
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}
	}
}
