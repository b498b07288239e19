// Stand-in for the Unity engine's Component, Behaviour and Transform (plain; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public override string name {
			get { return m_GameObject == null ? m_Name : m_GameObject.name; }
			set { if(m_GameObject == null) m_Name = value; else m_GameObject.name = value; }
		}

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>OnDisable if running, OnDestroy if awoken, then off its object. A Transform cannot be destroyed.</summary>
		internal override void DestroyNow() {
			// Returns silently here; Unity logs an error when a Transform is destroyed.
			if(this is Transform)
				return;
			m_Dying = true;
			MonoBehaviour mb = this as MonoBehaviour;
			if(mb != null && mb.m_On) {
				mb.m_On = false;
				Engine.CallMessage(mb, "OnDisable");
			}
			if(mb != null && mb.m_Awoken)
				Engine.CallMessage(mb, "OnDestroy");
			if(m_GameObject != null)
				m_GameObject.m_Components.Remove(this);
			m_Destroyed = true;
			Engine.StopCoroutines(mb);
		}
	}

	public class Behaviour : Component {
		internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if(m_Enabled == value)
					return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if(mb != null)
					Engine.UpdateState(mb);
			}
		}
	}

	/// <summary>Local position, rotation and scale; world values combine the parents'.</summary>
	public class Transform : Component {
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale {
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 p) {
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 l = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (l - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		static float Div(float a, float b) {
			return b == 0f ? 0f : a / b;
		}

		/// <summary>Setting keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return m_Parent; }
			set {
				if(ReferenceEquals(value, m_Parent))
					return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if(m_Parent != null)
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if(value != null)
					value.m_Children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Engine.Refresh(m_GameObject);
			}
		}
	}
}
