// Stand-in for the Unity engine (not Unity's code, written from the scripts' calls):
// Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, coroutine yields.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		[NonSerialized] internal readonly int id = ++s_nextId;
		[NonSerialized] internal bool destroyed;
		string m_name;

		public virtual string name { get => m_name; set => m_name = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static void Destroy(Object obj) => Engine.QueueDestroy(obj);
	}

	public sealed class GameObject : Object
	{
		internal bool m_active = true, born, wasLive, isPrefab;
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform m_transform;
		internal List<AnimEvent> animEvents;

		/// <summary>
		/// Any string is accepted as a tag here, both when set and when searched. Unity throws when
		/// a tag name is not defined in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			m_transform = new Transform { m_go = this };
			components.Add(m_transform);
			if (register) Engine.Created(this);
		}

		public Transform transform => m_transform;
		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && (m_transform.m_parent == null || m_transform.m_parent.m_go.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

		public AudioSource audio => GetComponent<AudioSource>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>
		/// Only an exact name matches here. Unity's Find also accepts a path with '/' separators
		/// that walks down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (g.name == name && Engine.Findable(g)) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects)
				if (g.tag == tag && Engine.Findable(g)) return g;
			return null;
		}

		// Host entry: the object and its children become a template outside the scene.
		public void MarkPrefab()
		{
			foreach (GameObject g in Engine.Subtree(this))
			{
				g.isPrefab = true;
				g.wasLive = false;
				Engine.objects.Remove(g);
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_go;
		public GameObject gameObject => m_go;
		public Transform transform => m_go.m_transform;
		public string tag { get => m_go.tag; set => m_go.tag = value; }
		public override string name { get => m_go.name; set => m_go.name = value; }
		public T GetComponent<T>() where T : class => m_go.GetComponent<T>();
		public void SendMessage(string methodName) => Engine.SendMessage(m_go, methodName, null, false);
		public AudioSource audio => m_go.audio;
		public Collider2D collider2D => m_go.collider2D;
		public Renderer renderer => m_go.renderer;
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal double waitUntil;
		internal Coroutine waitFor;
		internal int lastFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
		public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

		public Vector3 position
		{
			get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
			set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}

		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		// Setting the parent keeps the world position, rotation and (approximately) scale, as Unity does.
		public Transform parent
		{
			get => m_parent;
			set
			{
				if (m_parent == value) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				m_parent?.m_children.Remove(this);
				m_parent = value;
				value?.m_children.Add(this);
				position = p;
				rotation = r;
				if (value != null)
				{
					Vector3 ps = value.lossyScale;
					s = new Vector3(ps.x != 0 ? s.x / ps.x : 0, ps.y != 0 ? s.y / ps.y : 0, ps.z != 0 ? s.z / ps.z : 0);
				}
				m_localScale = s;
				Engine.Refresh(m_go);
			}
		}

		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];

		public void Rotate(Vector3 eulerAngles) => m_localRotation = Quaternion.Normalize(m_localRotation * Quaternion.Euler(eulerAngles));
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = Quaternion.Normalize(q * rotation);
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? w : m_parent.TransformPoint(w);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(m_localRotation) * ((m_parent == null ? p : m_parent.InverseTransformPoint(p)) - m_localPosition);
			Vector3 s = m_localScale;
			return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}
	}
}
