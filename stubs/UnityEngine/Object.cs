// Stand-in for Unity's engine API (not Unity's code): objects, game objects, components and scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal readonly int id = nextId++;
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsDestroyed
		{
			get { return destroyed; }
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsDestroyed;
			bool bNull = (object)b == null || b.IsDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsDestroyed;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			// Only game objects: a component fails this cast and throws, while Unity's Destroy
			// removes just that component.
			if (obj != null) Engine.ScheduleDestroy((GameObject)obj, t);
		}

		// Clones the object with its children and every component; the clone has no parent, sits
		// at position and rotation, and comes out active with all its children.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity also clones a component given on its own and keeps the original's active
			// flags; here a component fails this cast.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is MonoBehaviour script) CopyPublicFields(pair.Key, script, map);
			}
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				Component c = component.CloneFor(copy);
				copy.Add(c);
				map[component] = c;
			}
			foreach (Transform child in source.transform)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyPublicFields(Object source, MonoBehaviour target, Dictionary<Object, Object> map)
		{
			// Only public instance fields are carried over; Unity's clone also copies private
			// fields marked for serialization.
			foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object value = field.GetValue(source);
				if (value is Array array)
				{
					Array copy = (Array)array.Clone();
					for (int i = 0; i < copy.Length; i++)
					{
						if (copy.GetValue(i) is Object o && map.TryGetValue(o, out Object mapped)) copy.SetValue(mapped, i);
					}
					value = copy;
				}
				else if (value is Object o && map.TryGetValue(o, out Object mapped))
				{
					value = mapped;
				}
				field.SetValue(target, value);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public int layer;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Add(transform);
			Engine.objects.Add(this);
		}

		// Each object's own flag, as in Unity 3: a parent's flag does not reach its children.
		public bool active
		{
			get { return activeSelf; }
			set { activeSelf = value; }
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		internal void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) Engine.scripts.Add(script);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found) return found;
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component component in components)
			{
				if (component.GetType().Name == type) return component;
			}
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Finds an active object by name.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.activeSelf && go.name == name) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool IsDestroyed
		{
			get { return gameObject.destroyed; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		// The copy that Instantiate puts on the clone.
		internal virtual Component CloneFor(GameObject owner)
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// Scripts: Start, Update and OnTriggerEnter are found by reflection and called by the Engine.
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component CloneFor(GameObject owner)
		{
			return (Component)Activator.CreateInstance(GetType());
		}

		internal bool Live
		{
			get { return !IsDestroyed && enabled && gameObject.activeSelf; }
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal void Call(string method, params object[] args)
		{
			if (!methods.TryGetValue((GetType(), method), out MethodInfo info))
			{
				info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(GetType(), method)] = info;
			}
			if (info == null) return;
			try
			{
				info.Invoke(this, info.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, the error is logged and the frame goes on.
				Console.WriteLine(e.InnerException);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
