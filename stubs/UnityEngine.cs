// Stand-in for the Unity engine (UnityEngine): objects and their components, the frame loop that the
// host runs, and the math types the plug-in uses. Only what the plug-in, the other stand-ins and the
// host call.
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
		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		// As in Unity, an object that was destroyed counts as false, like null.
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		public static void Destroy(Object obj) => Engine.destroying.Add(obj);

		public static void DestroyImmediate(Object obj) => Engine.Remove(obj);

		// There is one scene here and it never unloads, so every object already stays.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.scene.SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
		}

		// A copy of the object with a copy of each component; as in Unity, public fields are copied.
		public static GameObject Instantiate(GameObject original)
		{
			var copy = new GameObject(original.name + "(Clone)") { hideFlags = original.hideFlags };
			copy.transform.position = original.transform.position;
			foreach (var component in original.components)
			{
				var added = (Component)Activator.CreateInstance(component.GetType());
				foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					field.SetValue(added, field.GetValue(component));
				}
				copy.Add(added);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
			foreach (var type in components)
			{
				AddComponent(type);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType) => Add((Component)Activator.CreateInstance(componentType));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// As in Unity, the routine runs at once up to its first yield, then goes on once a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Engine.coroutines.Add((this, routine));
			}
		}
	}

	/// <summary>
	/// The frame loop that Unity runs and the host calls here.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		private static int frames;

		// Start once before a behaviour's first Update, then Update, coroutines and LateUpdate; last,
		// what was destroyed during the frame goes.
		public static void RunFrame()
		{
			Time.time = ++frames * FrameTime;
			var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var behaviour in behaviours)
			{
				Call(behaviour, "Update");
			}
			foreach (var coroutine in coroutines.ToList())
			{
				if (!coroutine.owner || !coroutine.routine.MoveNext())
				{
					coroutines.Remove(coroutine);
				}
			}
			foreach (var behaviour in behaviours)
			{
				Call(behaviour, "LateUpdate");
			}
			foreach (var obj in destroying.ToList())
			{
				Remove(obj);
			}
			destroying.Clear();
		}

		internal static void Remove(Object obj)
		{
			if (!obj)
			{
				return;
			}
			if (obj is GameObject gameObject)
			{
				gameObject.components.ToList().ForEach(Remove);
				scene.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				Call(component, "OnDestroy");
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		// Lifecycle methods are private and may be declared in a base class: Unity finds them by name.
		internal static void Call(Component component, string method)
		{
			if (!component)
			{
				return;
			}
			for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (found != null)
				{
					found.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized
		{
			get
			{
				var length = MathF.Sqrt(x * x + y * y + z * z);
				return length > 0 ? this * (1 / length) : this;
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// As in Unity, the turn about z comes first, then about x, then about y.
		public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);

		private static Quaternion Turn(float x, float y, float z, float degrees)
		{
			var half = degrees * MathF.PI / 360;
			return new Quaternion(x * MathF.Sin(half), y * MathF.Sin(half), z * MathF.Sin(half), MathF.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
	}

	public enum HideFlags
	{
		None,
		HideAndDontSave
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DisallowMultipleComponent : Attribute
	{
	}

	public static class Random
	{
	}
}
