// Stand-in for the Unity engine: GameObject (components, active state, tags, find, messages, placeholders)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_placeholder;     // stands for scene/prefab content: missing components and children appear on request
		internal int m_placeholderDepth; // how many placeholder fields deep it was made
		internal bool m_asset;           // a prefab from Resources: outside the scene, no messages
		internal bool m_dontDestroy;
		internal bool m_sceneBuilt;      // made by the host's scene builder itself
		internal int m_order;            // creation order
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			EngineHost.Register(this);
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is taken as a tag here, and null becomes "Untagged"; Unity throws for a tag
		/// not defined in the project, in this setter and in FindGameObjectWithTag.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_gameObject.m_activeSelf) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			if (before != activeInHierarchy) EngineHost.ActiveChanged(this, !before);
		}

		// ---- components ----
		internal Component FindExisting(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		internal static bool CanCreate(Type t)
		{
			return t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
		}
		public Component GetComponent(Type type)
		{
			if (IsDead(this)) return null;
			Component c = FindExisting(type);
			// On a placeholder object a missing component is added and returned; Unity returns
			// null.
			if (c == null && m_placeholder && CanCreate(type)) c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && c.GetType().Name == type) return c;
			if (m_placeholder) { Type t = EngineHost.FindType(type); if (CanCreate(t)) return AddComponent(t); }
			return null;
		}
		public Component GetComponentInChildren(Type type)
		{
			foreach (Transform t in m_transform.Subtree())
			{
				if (!t.m_gameObject.activeInHierarchy && !m_asset) continue;
				Component c = t.m_gameObject.FindExisting(type);
				if (c != null) return c;
			}
			// Unity returns null when nothing matches; a placeholder adds the component to itself
			// instead.
			if (m_placeholder && CanCreate(type)) return AddComponent(type);
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, true).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), true, false).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, includeInactive).ToArray(); }
		List<T> Collect<T>(Type type, bool children, bool includeInactive)
		{
			List<T> l = new List<T>();
			if (IsDead(this)) return l;
			IEnumerable<Transform> set = children ? m_transform.Subtree() : new Transform[] { m_transform };
			foreach (Transform t in set)
			{
				if (children && !includeInactive && !m_asset && !t.m_gameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_gameObject.m_components.ToArray())
					if (!c.m_destroyed && type.IsInstanceOfType(c)) l.Add((T)(object)c);
			}
			// a placeholder holds what is asked of its content, as for GetComponentInChildren
			if (l.Count == 0 && children && m_placeholder && CanCreate(type)) l.Add((T)(object)AddComponent(type));
			return l;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = EngineHost.FindType(className);
			if (t == null || !typeof(Component).IsAssignableFrom(t))
			{
				Debug.LogError("AddComponent: script '" + className + "' not found");
				return null;
			}
			return AddComponent(t);
		}
		public Component AddComponent(Type type)
		{
			if (IsDead(this) || type == null) return null;
			if (type == typeof(Transform)) return m_transform;
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: cannot add " + type.Name);
				return null;
			}
			// RequireComponent attributes are not looked at here; Unity also adds the components a
			// type requires.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		// ---- messages ----
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = EngineHost.Deliver(this, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool found = false;
			foreach (Transform t in m_transform.Subtree()) found |= EngineHost.Deliver(t.m_gameObject, methodName, parameter);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}

		// ---- Unity 4 shortcuts ----
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool anchored = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.m_transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.m_parent;
					ok = t != null && t.m_gameObject.name == parts[i];
				}
				if (ok && anchored && t.m_parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.SceneObjects()) if (go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
