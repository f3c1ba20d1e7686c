// Stand-in for Unity's engine: objects, components, behaviours and their coroutines.
// Only what the game's scripts call, and what the host needs to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool gone;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's null rules: a destroyed object equals null and is false
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.gone;
			bool bNull = (object)b == null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here and rotation is ignored, while Unity's
			// Instantiate copies any Object and applies the rotation.
			return ((GameObject)original).clone(position);
		}

		public static void Destroy(Object obj)
		{
			if ((object)obj != null)
			{
				Host.doomed.Add(obj);
			}
		}

		internal void alive()
		{
			if (gone)
			{
				throw new MissingReferenceException("The " + GetType().Name + " has been destroyed but you are still trying to access it.");
			}
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform place;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			place = AddComponent<Transform>();
			Host.live.Add(this);
		}

		GameObject()
		{
		}

		public GameObject gameObject { get { alive(); return this; } }
		public Transform transform { get { alive(); return place; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			alive();
			foreach (Component c in components)
			{
				if (c is T && !c.gone)
				{
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>
		/// The new behaviour's Awake waits until the host wakes the object at the next load or
		/// frame, unlike Unity, which calls Awake within AddComponent on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.owner = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			return Host.live.FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.live.Where(g => g.tag == tag).ToArray();
		}

		/* copies the object and its components; references to the original's
		 * own object and components point at the copy's, which wakes at once */
		internal GameObject clone(Vector3 position)
		{
			GameObject copy = new GameObject();
			copy.name = name;
			copy.tag = tag;
			copy.layer = layer;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			map[this] = copy;
			foreach (Component c in components.Where(x => !x.gone))
			{
				Component k = c.copy();
				k.owner = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Component k in copy.components)
			{
				for (Type t = k.GetType(); t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(k);
						if (value is Object && map.ContainsKey(value))
						{
							f.SetValue(k, map[value]);
						}
					}
				}
			}
			copy.place = copy.GetComponent<Transform>();
			copy.place.position = position;
			copy.place.parent = null;
			Host.live.Add(copy);
			Host.wake(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { alive(); return owner; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public sealed class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		/// <summary>
		/// Always the world x axis, while Unity's right turns with the transform's rotation.
		/// </summary>
		public Vector3 right { get { return new Vector3(1, 0, 0); } }

		/// <summary>
		/// Only the position offset is added, while Unity also applies the transform's rotation and
		/// scale.
		/// </summary>
		public Vector3 TransformPoint(float x, float y, float z)
		{
			return position + new Vector3(x, y, z);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return point - position;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool woken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Host.routines.Add(c);
			c.step();
			return c;
		}

		public static void print(object message)
		{
			Host.log.WriteLine(message);
		}

		// calls the message (Awake, Start, Update, OnGUI, OnMouseDown) where the script has it
		internal void send(string message)
		{
			MethodInfo m;
			if (!messages.TryGetValue((GetType(), message), out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				}
				messages[(GetType(), message)] = m;
			}
			if (m == null || gone)
			{
				return;
			}
			try
			{
				m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Host.report(e.InnerException);
			}
		}

		internal override Component copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.copy();
			b.woken = b.started = false;
			return b;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		MonoBehaviour owner;
		IEnumerator routine;
		object waiting;
		float until;
		int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// runs to the next yield
		internal void step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				Host.report(e);
				done = true;
			}
			if (!done)
			{
				waiting = routine.Current;
				frame = Time.frameCount;
				WaitForSeconds wait = waiting as WaitForSeconds;
				until = wait == null ? 0 : Time.time + wait.seconds;
			}
		}

		internal void resume()
		{
			if (owner == null)
			{
				done = true;
			}
			else if (waiting is Coroutine ? ((Coroutine)waiting).done
				: waiting is WaitForSeconds ? Time.time >= until - 0.0001f : Time.frameCount > frame)
			{
				step();
			}
		}
	}
}
