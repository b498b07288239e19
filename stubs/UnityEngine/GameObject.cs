// Stand-in for the Unity engine's GameObject: components, activation, hierarchy lookups, SendMessage (plain; see README).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Prefab;
		internal Transform m_Transform;

		public GameObject(string name, params Type[] components) {
			m_Name = name;
			m_Transform = (Transform)AddRaw(typeof(Transform));
			foreach(Type t in components)
				AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any string is kept; Unity throws when the tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept; Unity accepts only layers 0 to 31 and logs an error otherwise.
		/// </summary>
		public int layer { get; set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		/// <summary>Active itself and all its parents; never true for a registered prefab.</summary>
		public bool activeInHierarchy {
			get { return m_ActiveSelf && !m_Prefab && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); }
		}

		/// <summary>activeSelf of this object and its parents, whether scene object or prefab.</summary>
		internal bool ActiveChain {
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.ActiveChain); }
		}

		internal bool IsPrefab {
			get { return m_Prefab || (m_Transform.m_Parent != null && m_Transform.m_Parent.m_GameObject.IsPrefab); }
		}

		public void SetActive(bool value) {
			if(m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		internal Component AddRaw(Type t) {
			Component c = (Component)Activator.CreateInstance(t, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null)
				Engine.s_Behaviours.Add(mb);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the [RequireComponent] types first; Awake/OnEnable run at once on an active object.</summary>
		public Component AddComponent(Type componentType) {
			if(componentType == typeof(Transform))
				return m_Transform;
			foreach(RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if(r.Required != null && GetComponent(r.Required) == null)
					AddComponent(r.Required);
			Component c = AddRaw(componentType);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null)
				Engine.UpdateState(mb);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach(Component c in m_Components)
				if(!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return GetComponent(typeof(T)) as T;
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(Component c in m_Components)
				if(!c.m_Destroyed && c is T)
					found.Add((T)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			List<T> found = new List<T>();
			if(includeInactive || ActiveChain)
				Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> found) where T : Component {
			foreach(Component c in g.m_Components)
				if(!c.m_Destroyed && c is T)
					found.Add((T)c);
			foreach(Transform child in g.m_Transform.m_Children)
				if(includeInactive || child.m_GameObject.m_ActiveSelf)
					Collect(child.m_GameObject, includeInactive, found);
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		/// <summary>Calls the method of that name, whatever its access, on every script of this (active) object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if(activeInHierarchy) {
				foreach(Component c in m_Components.ToArray()) {
					if(!(c is MonoBehaviour) || c.m_Destroyed)
						continue;
					MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value != null ? 1 : 0)
						?? Engine.FindMethod(c.GetType(), methodName, value != null ? 0 : 1);
					if(m == null)
						continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = new object[ps.Length];
					if(ps.Length == 1)
						args[0] = value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value;
					Engine.Invoke(c, m, args);
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active scene object by name, or by path such as "Root/Child".</summary>
		public static GameObject Find(string name) {
			string[] parts = name.Trim('/').Split('/');
			foreach(Object o in Engine.s_Objects) {
				GameObject g = o as GameObject;
				if(g == null || g.m_Destroyed || !g.activeInHierarchy)
					continue;
				Transform t = g.m_Transform;
				int i = parts.Length - 1;
				for(; i >= 0 && t != null && t.m_GameObject.m_Name == parts[i]; i--)
					t = t.m_Parent;
				if(i < 0 && (!name.StartsWith("/") || t == null))
					return g;
			}
			return null;
		}

		internal void CollectTree(List<GameObject> all) {
			all.Add(this);
			foreach(Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.CollectTree(all);
		}

		/// <summary>OnDisable for every running script of the tree, then OnDestroy for every awoken one, then gone.</summary>
		internal override void DestroyNow() {
			List<GameObject> all = new List<GameObject>();
			CollectTree(all);
			foreach(GameObject g in all)
				g.m_Dying = true;
			foreach(GameObject g in all)
				foreach(Component c in g.m_Components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if(mb != null && mb.m_On) {
						mb.m_On = false;
						Engine.CallMessage(mb, "OnDisable");
					}
				}
			foreach(GameObject g in all)
				foreach(Component c in g.m_Components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if(mb != null && mb.m_Awoken && !mb.m_Destroyed)
						Engine.CallMessage(mb, "OnDestroy");
				}
			Transform p = m_Transform.m_Parent;
			if(p != null)
				p.m_Children.Remove(m_Transform);
			m_Transform.m_Parent = null;
			foreach(GameObject g in all) {
				foreach(Component c in g.m_Components) {
					c.m_Destroyed = true;
					Engine.StopCoroutines(c as MonoBehaviour);
				}
				g.m_Destroyed = true;
				Resources.Forget(g);
			}
		}
	}
}
