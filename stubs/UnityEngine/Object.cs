// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour):
// destroyed objects equal null, components live on game objects, transforms form a hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";
		public string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// This stub gives only the name, where Unity's ToString also appends the object's type in
		/// parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.s_PendingDestroy.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// This stub marks the whole root tree as kept even when called on a child, while
			// Unity's DontDestroyOnLoad only works on root objects and warns otherwise.
			if (go != null) go.transform.Root.gameObject.m_Kept = true;
		}
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_Kept, m_Asset;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Asset = Engine.s_BuildingAsset;
			AddComponent<Transform>();
			if (!m_Asset) Engine.s_Objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public bool active
		{
			get { return m_Active; }
			set { m_Active = value; if (value && activeInHierarchy) Engine.AwakeTree(this); }
		}
		public bool activeInHierarchy
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.m_Active) return false; return true; }
		}

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal Component GetComponent(Type t) { return m_Components.FirstOrDefault(c => !c.m_Destroyed && t.IsInstanceOfType(c)); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in transform.Tree().Select(t => t.gameObject))
				if (go.activeInHierarchy) found.AddRange(go.m_Components.Where(c => !c.m_Destroyed).OfType<T>());
			return found.ToArray();
		}
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name)
		{
			return Engine.s_Objects.FirstOrDefault(g => !g.m_Destroyed && g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public new string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled only stores the flag in this stub, while Unity also calls OnEnable or
		/// OnDisable on the script.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal int m_GuiDepth;
		public void Invoke(string methodName, float time) { Engine.s_Invokes.Add(new Engine.PendingInvoke(this, methodName, Time.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public enum Space { World, Self }

	public sealed class Transform : Component
	{
		internal Vector3 m_LocalPosition, m_LocalScale = new Vector3(1, 1, 1);
		internal Quaternion m_LocalRotation = Quaternion.identity;
		Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform c in m_Children.ToArray()) foreach (Transform t in c.Tree()) yield return t;
		}
		internal Transform Root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		internal Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = pos; rotation = rot;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				m_LocalScale = new Vector3(scale.x / NonZero(ps.x), scale.y / NonZero(ps.y), scale.z / NonZero(ps.z));
			}
		}
		internal void AttachLocal(Transform parent) { m_Parent = parent; parent.m_Children.Add(this); }
		internal void Detach() { if (m_Parent != null) m_Parent.m_Children.Remove(this); m_Parent = null; }
		static float NonZero(float f) { return f == 0 ? 1 : f; }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, m_LocalPosition) + m_Parent.position; }
			set
			{
				if (m_Parent == null) { m_LocalPosition = value; return; }
				Vector3 p = m_Parent.rotation.Inverse * (value - m_Parent.position), s = m_Parent.lossyScale;
				m_LocalPosition = new Vector3(p.x / NonZero(s.x), p.y / NonZero(s.y), p.z / NonZero(s.z));
			}
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : m_Parent.rotation.Inverse * value; }
		}
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromTo(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromTo(Vector3.up, value); } }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
