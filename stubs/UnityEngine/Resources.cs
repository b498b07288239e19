// Stand-in for the Unity engine's Resources: registered objects, then JSON assets under Resources/ (plain; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>Done on the frame after LoadAsync was called.</summary>
	public class ResourceRequest : YieldInstruction {
		internal string m_Path;
		internal Type m_Type;
		internal int m_Frame;
		internal Object m_Asset;

		public Object asset { get { return m_Asset; } }
		public bool isDone { get; internal set; }
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly List<ResourceRequest> s_Requests = new List<ResourceRequest>();
		static readonly Type[] s_Art = { typeof(Texture), typeof(AudioClip), typeof(Mesh), typeof(Material) };

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}

		/// <summary>
		/// The object registered under the path, else the asset read from Resources/&lt;path&gt;.json (one
		/// instance per path), else a blank placeholder for art types, else null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			if(string.IsNullOrEmpty(path))
				return null;
			Type type = systemTypeInstance;
			Object o;
			if(s_Registered.TryGetValue(path, out o) && !Object.IsNull(o))
				return Fit(o, type);
			if(s_Cache.TryGetValue(path, out o) && !Object.IsNull(o))
				return Fit(o, type);
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if(File.Exists(file))
				return AssetReader.Read(path, file, type);
			// Unlike Unity, which gives null when no asset is at the path, a missing texture,
			// clip, mesh or material comes back as a new blank object cached under that path.
			if(!IsArt(type))
				return null;
			o = (Object)Activator.CreateInstance(type, true);
			o.m_Name = Path.GetFileName(path);
			s_Cache[path] = o;
			return o;
		}

		internal static bool IsArt(Type type) {
			if(type.IsAbstract)
				return false;
			foreach(Type a in s_Art)
				if(a.IsAssignableFrom(type))
					return true;
			return false;
		}

		static Object Fit(Object o, Type type) {
			if(type.IsInstanceOfType(o))
				return o;
			GameObject g = o as GameObject;
			if(g != null && typeof(Component).IsAssignableFrom(type))
				return g.GetComponent(type);
			return null;
		}

		internal static void Cache(string path, Object o) {
			s_Cache[path] = o;
		}

		public static ResourceRequest LoadAsync(string path) {
			return LoadAsync(path, typeof(Object));
		}

		public static ResourceRequest LoadAsync(string path, Type type) {
			ResourceRequest r = new ResourceRequest();
			r.m_Path = path;
			r.m_Type = type;
			r.m_Frame = Time.frameCount;
			s_Requests.Add(r);
			return r;
		}

		internal static void CompleteRequests() {
			foreach(ResourceRequest r in s_Requests.ToArray())
				if(r.m_Frame < Time.frameCount) {
					s_Requests.Remove(r);
					r.m_Asset = Load(r.m_Path, r.m_Type);
					r.isDone = true;
				}
		}

		/// <summary>Drops the asset from the cache: the next Load reads it afresh.</summary>
		public static void UnloadAsset(Object assetToUnload) {
			Forget(assetToUnload);
		}

		internal static void Forget(Object o) {
			List<string> paths = new List<string>();
			foreach(KeyValuePair<string, Object> e in s_Cache)
				if(ReferenceEquals(e.Value, o))
					paths.Add(e.Key);
			foreach(string p in paths)
				s_Cache.Remove(p);
		}

		public static Object[] FindObjectsOfTypeAll(Type type) {
			return Object.FindAll(type);
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object {
			return (T[])Object.FindAll(typeof(T));
		}

		internal static void Reset() {
			s_Registered.Clear();
			s_Cache.Clear();
			s_Requests.Clear();
		}
	}

	/// <summary>Reads a JSON asset into public and [SerializeField] fields (see the README's format).</summary>
	static class AssetReader {
		static readonly Dictionary<Type, Dictionary<string, MemberInfo>> s_Members = new Dictionary<Type, Dictionary<string, MemberInfo>>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static Object Read(string path, string file, Type type) {
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.CommentHandling = JsonCommentHandling.Skip;
			options.AllowTrailingCommas = true;
			using(JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options)) {
				Object o = null;
				try {
					Type t = Concrete(doc.RootElement, type == typeof(Object) ? typeof(ScriptableObject) : type);
					if(!type.IsAssignableFrom(t) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
						return null;
					o = (Object)Cloner.New(t);
					o.m_Name = Path.GetFileName(path);
					Resources.Cache(path, o);
					Fill(o, doc.RootElement, path);
					o.m_Name = Path.GetFileName(path);
					o.Created();
					return o;
				} catch(Exception e) {
					Resources.Forget(o);
					throw new FormatException("Resources/" + path + ".json: " + e.Message, e);
				}
			}
		}

		static Type Concrete(JsonElement e, Type declared) {
			JsonElement tn;
			Type t = declared;
			if(e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out tn))
				t = Resolve(tn.GetString());
			if(t.IsAbstract || t.IsInterface)
				throw new FormatException("no concrete type for " + declared.Name);
			return t;
		}

		/// <summary>A type of that name in the loaded code: global namespace first, then UnityEngine.</summary>
		static Type Resolve(string name) {
			Type t;
			if(s_Types.TryGetValue(name, out t))
				return t;
			foreach(string full in new string[] { name, "UnityEngine." + name })
				foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if(t == null)
						t = a.GetType(full);
			if(t == null)
				throw new FormatException("unknown $type " + name);
			s_Types[name] = t;
			return t;
		}

		static void Fill(object target, JsonElement obj, string path) {
			Dictionary<string, MemberInfo> members = Members(target.GetType());
			foreach(JsonProperty p in obj.EnumerateObject()) {
				MemberInfo m;
				if(p.Name == "$type" || !members.TryGetValue(p.Name, out m))
					continue;
				FieldInfo f = m as FieldInfo;
				PropertyInfo prop = m as PropertyInfo;
				try {
					if(f != null)
						f.SetValue(target, Value(p.Value, f.FieldType, path));
					else
						prop.SetValue(target, Value(p.Value, prop.PropertyType, path));
				} catch(Exception e) {
					throw new FormatException("'" + p.Name + "': " + e.Message, e);
				}
			}
			FillEmpty(target, 0);
		}

		/// <summary>As the engine's loader does: serialized strings, arrays, lists and [Serializable] class
		/// fields the data leaves out are empty, never null.</summary>
		static void FillEmpty(object target, int depth) {
			foreach(MemberInfo m in Members(target.GetType()).Values) {
				FieldInfo f = m as FieldInfo;
				if(f == null || f.GetValue(target) != null || !Cloner.Serializable(f.FieldType))
					continue;
				Type t = f.FieldType;
				if(t == typeof(string))
					f.SetValue(target, "");
				else if(t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(target, Activator.CreateInstance(t));
				else if(depth < 7 && t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) {
					object o = Cloner.New(t);
					FillEmpty(o, depth + 1);
					f.SetValue(target, o);
				}
			}
		}

		/// <summary>Public and [SerializeField] fields, base classes included, then settable properties.</summary>
		static Dictionary<string, MemberInfo> Members(Type type) {
			Dictionary<string, MemberInfo> members;
			if(s_Members.TryGetValue(type, out members))
				return members;
			members = new Dictionary<string, MemberInfo>();
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for(Type t = type; t != null; t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(flags))
					if((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !members.ContainsKey(f.Name))
						members[f.Name] = f;
			for(Type t = type; t != null; t = t.BaseType)
				foreach(PropertyInfo p in t.GetProperties(flags))
					if(p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0 && !members.ContainsKey(p.Name))
						members[p.Name] = p;
			s_Members[type] = members;
			return members;
		}

		static object Value(JsonElement e, Type t, string path) {
			if(e.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if(typeof(Object).IsAssignableFrom(t)) {
				if(e.ValueKind == JsonValueKind.Object) {
					Object inline = (Object)Cloner.New(Concrete(e, t));
					Fill(inline, e, path);
					inline.Created();
					return inline;
				}
				string refPath = e.GetString();
				Object o = Resources.Load(refPath, t);
				if(o == null && !Resources.IsArt(t))
					Engine.Report("[resources] " + path + ": no " + t.Name + " at '" + refPath + "'");
				return o;
			}
			if(t == typeof(string))
				return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if(t == typeof(bool))
				return e.GetBoolean();
			if(t.IsEnum)
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
			if(t.IsPrimitive || t == typeof(decimal)) {
				long l;
				object n = e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				return Convert.ChangeType(n, t, CultureInfo.InvariantCulture);
			}
			if(t.IsArray) {
				Type et = t.GetElementType();
				Array a = Array.CreateInstance(et, e.GetArrayLength());
				int i = 0;
				foreach(JsonElement item in e.EnumerateArray())
					a.SetValue(Value(item, et, path), i++);
				return a;
			}
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				Type et = t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(t);
				foreach(JsonElement item in e.EnumerateArray())
					list.Add(Value(item, et, path));
				return list;
			}
			if(e.ValueKind == JsonValueKind.Object) {
				Type ct = Concrete(e, t);
				object o = ct == typeof(Color) ? new Color(0f, 0f, 0f, 1f) : Cloner.New(ct);
				Fill(o, e, path);
				return o;
			}
			throw new FormatException("cannot read " + e.ValueKind + " as " + t.Name);
		}
	}
}
