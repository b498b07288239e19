// Stand-in for the Unity engine's Object: fake null, Destroy, Instantiate, FindObjectOfType (plain; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
#pragma warning disable 660, 661
	public class Object {
		internal string m_Name = "";
		internal bool m_Destroyed, m_Dying;

		public Object() {
			Engine.s_Objects.Add(this);
		}

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public HideFlags hideFlags { get; set; }

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsNull(Object o) {
			return (object)o == null || o.m_Destroyed;
		}

		public static implicit operator bool(Object exists) {
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y) {
			bool xn = IsNull(x), yn = IsNull(y);
			if(xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if(!IsNull(obj) && !Engine.s_PendingDestroy.Contains(obj))
				Engine.s_PendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) {
			if(!IsNull(obj) && !obj.m_Dying)
				obj.DestroyNow();
		}

		/// <summary>What a new asset runs once its fields are set (Awake/OnEnable for a ScriptableObject).</summary>
		internal virtual void Created() {
		}

		internal virtual void DestroyNow() {
			m_Dying = true;
			m_Destroyed = true;
			Resources.Forget(this);
		}

		/// <summary>
		/// An empty body, unlike Unity, which marks the target to survive the next scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}

		/// <summary>The first scene object of that type whose GameObject is active in the hierarchy.</summary>
		public static Object FindObjectOfType(Type type) {
			foreach(Object o in Engine.s_Objects)
				if(!o.m_Destroyed && type.IsInstanceOfType(o) && IsActiveSceneObject(o))
					return o;
			return null;
		}

		/// <summary>Scene objects (inactive too) first, then assets and prefabs; a real T[].</summary>
		internal static Object[] FindAll(Type type) {
			List<Object> found = new List<Object>();
			for(int pass = 0; pass < 2; pass++)
				foreach(Object o in Engine.s_Objects)
					if(!o.m_Destroyed && type.IsInstanceOfType(o) && IsSceneObject(o) == (pass == 0))
						found.Add(o);
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		static GameObject OwnerOf(Object o) {
			Component c = o as Component;
			return c != null ? c.m_GameObject : o as GameObject;
		}

		static bool IsSceneObject(Object o) {
			GameObject g = OwnerOf(o);
			return g != null && !g.IsPrefab;
		}

		static bool IsActiveSceneObject(Object o) {
			GameObject g = OwnerOf(o);
			return g != null && g.activeInHierarchy;
		}

		public static Object Instantiate(Object original) {
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Cloner.Clone(original, true, position, rotation);
		}
	}

	/// <summary>Instantiate: copies serialized fields, re-pointing references inside the clone.</summary>
	static class Cloner {
		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
			if(Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Component comp = original as Component;
			GameObject go = comp != null ? comp.m_GameObject : original as GameObject;
			if(go == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map, 0);
				copy.m_Name = original.name + "(Clone)";
				copy.Created();
				return copy;
			}
			GameObject root;
			List<Component> originals = new List<Component>();
			Engine.s_Suspend++;
			try {
				root = CloneTree(go, null, map, originals);
				foreach(Component c in originals)
					CopyFields(c, map[c], map, 0);
				root.m_Name = go.name + "(Clone)";
				if(place) {
					root.transform.position = position;
					root.transform.rotation = rotation;
				}
			} finally {
				Engine.s_Suspend--;
			}
			Engine.Refresh(root);
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> originals) {
			GameObject dst = new GameObject(src.name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.hideFlags = src.hideFlags;
			Transform st = src.m_Transform, dt = dst.m_Transform;
			map[src] = dst;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if(parent != null) {
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach(Component c in src.m_Components) {
				if(c is Transform)
					continue;
				Component n = dst.AddRaw(c.GetType());
				Behaviour b = c as Behaviour;
				if(b != null)
					((Behaviour)n).m_Enabled = b.m_Enabled;
				map[c] = n;
				originals.Add(c);
			}
			foreach(Transform child in st.m_Children)
				CloneTree(child.gameObject, dt, map, originals);
			return dst;
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth) {
			foreach(FieldInfo f in Fields(src.GetType())) {
				bool ok;
				object v = CopyValue(f.GetValue(src), map, depth, out ok);
				if(ok)
					f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth, out bool ok) {
			ok = true;
			if(v == null)
				return null;
			object mapped;
			if(v is Object)
				return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if(t.IsValueType || v is string)
				return v;
			if(t.IsArray) {
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for(int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map, depth, out ok), i);
				return n;
			}
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(t);
				foreach(object e in (IList)v)
					n.Add(CopyValue(e, map, depth, out ok));
				return n;
			}
			if(depth < 8 && Serializable(t)) {
				object n = New(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			ok = false;
			return null;
		}

		internal static object New(Type t) {
			if(t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>Whether the engine would serialize a field of this type.</summary>
		internal static bool Serializable(Type t) {
			if(t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if(t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			if(typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || (t.Namespace != null && t.Namespace.StartsWith("System")))
				return false;
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>Public and [SerializeField] fields (inherited too); the stand-ins' own fields all count.</summary>
		static List<FieldInfo> Fields(Type type) {
			List<FieldInfo> list;
			if(s_Fields.TryGetValue(type, out list))
				return list;
			list = new List<FieldInfo>();
			Assembly stubs = typeof(Object).Assembly;
			for(Type b = type; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(Component)
				&& b != typeof(Behaviour) && b != typeof(MonoBehaviour) && b != typeof(ScriptableObject); b = b.BaseType) {
				foreach(FieldInfo f in b.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if(f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if((f.IsPublic || f.IsDefined(typeof(SerializeField), false) || b.Assembly == stubs) && Serializable(f.FieldType))
						list.Add(f);
				}
			}
			s_Fields[type] = list;
			return list;
		}
	}
}
