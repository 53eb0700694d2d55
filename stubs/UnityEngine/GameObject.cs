// Stand-in for the Unity 4 engine (UnityEngine): GameObject (components, activation, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Asset;
		/// <summary>
		/// Unlike Unity, where tag is a property and assigning a tag that is not defined in the tag
		/// manager throws, this field accepts any string.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			Engine.s_GameObjects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type c in components) AddComponent(c);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_Destroyed || m_Asset) return false;
				Transform p = transform.m_Parent;
				return (object)p == null || p.m_GameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type componentType) { return Engine.Add(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)Engine.Add(this, typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.m_Destroyed) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			return m_Components.FindAll(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(this, type, includeInactive, found);
			return found.ToArray();
		}
		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (includeInactive || go.activeInHierarchy) found.AddRange(go.GetComponents(type));
			foreach (Transform child in go.transform.m_Children.ToArray()) Collect(child.m_GameObject, type, includeInactive, found);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in m_Components.ToArray())
				if (!c.m_Destroyed && c is MonoBehaviour) Engine.Send((MonoBehaviour)c, methodName, value, true);
		}

		/// <summary>
		/// Unity throws when the tag is not defined. Here an unknown tag just matches no object and
		/// gives null. The search keeps the order of Engine.s_GameObjects and skips objects that
		/// are not active in the hierarchy.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.s_GameObjects.Find(go => go.tag == tag && go.activeInHierarchy); }
	}
}
