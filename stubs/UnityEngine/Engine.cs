// Stand-in for the Unity engine's player loop: the entry point the start and tests drive (plain; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Init makes a fresh world; Step runs one frame: time, Start, FixedUpdate, Update, coroutines,
	/// LateUpdate, OnGUI, then the destroys asked for during the frame.
	/// </summary>
	public static class Engine {
		public static float FrameStep = 1f / 30f;
		public static string LoadedLevelName = "";
		public static Action<string> Log;
		public static bool QuitRequested { get; private set; }

		internal static readonly List<Object> s_Objects = new List<Object>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		internal static int s_Suspend;
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Destroys every object (OnDestroy runs), clears every engine state and opens the data folder.</summary>
		public static void Init(string dataFolder) {
			for(int pass = 0; pass < 5; pass++) {
				List<Object> live = s_Objects.FindAll(o => !o.m_Destroyed);
				if(live.Count == 0)
					break;
				foreach(Object o in live) {
					GameObject g = o as GameObject;
					if(g != null && g.m_Transform.m_Parent == null)
						Object.DestroyImmediate(g);
				}
				foreach(Object o in live)
					Object.DestroyImmediate(o);
				s_Objects.RemoveAll(o => o.m_Destroyed);
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_Suspend = 0;
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			Random.seed = Environment.TickCount;
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			QuitRequested = false;
			Application.s_DataPath = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(Application.s_DataPath);
			PlayerPrefs.Load();
		}

		public static void Step() {
			Time.BeginFrame();
			Input.BeginFrame();
			Resources.CompleteRequests();
			for(int pass = 0; pass < 10; pass++) {
				List<MonoBehaviour> starting = s_Behaviours.FindAll(b => b.m_On && !b.m_Started);
				if(starting.Count == 0)
					break;
				foreach(MonoBehaviour b in starting)
					if(b.m_On && !b.m_Started) {
						b.m_Started = true;
						CallMessage(b, "Start");
					}
			}
			if(Time.timeScale > 0f)
				Phase("FixedUpdate");
			Phase("Update");
			RunCoroutines();
			Phase("LateUpdate");
			Phase("OnGUI");
			for(int pass = 0; pass < 10 && s_PendingDestroy.Count > 0; pass++) {
				Object[] dying = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach(Object o in dying)
					Object.DestroyImmediate(o);
			}
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			Input.EndFrame();
		}

		/// <summary>Frames of FrameStep for that long (stops once the application has quit).</summary>
		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-3);
			for(int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void SetPaused(bool paused) {
			foreach(MonoBehaviour b in ActiveScripts())
				CallMessage(b, "OnApplicationPause", paused);
		}

		/// <summary>OnApplicationQuit to active scripts, PlayerPrefs saved; once per Init.</summary>
		public static void Quit() {
			if(QuitRequested)
				return;
			QuitRequested = true;
			foreach(MonoBehaviour b in ActiveScripts())
				CallMessage(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>
		/// What Resources.Load(path) finds before any JSON asset. A GameObject registered here becomes a
		/// prefab: out of the scene (never active in the hierarchy, no messages, not found by
		/// FindObjectOfType); its Instantiate clones are scene objects.
		/// </summary>
		public static void RegisterResource(string path, Object obj) {
			Resources.s_Registered[path] = obj;
			GameObject g = obj as GameObject;
			if(g != null) {
				g.m_Prefab = true;
				Refresh(g);
			}
		}

		public static void Report(string line) {
			Console.WriteLine(line);
			if(Log != null)
				Log(line);
		}

		/// <summary>Input.GetKeyDown(key) (and GetKey) is true during the next frame only.</summary>
		public static void PressKey(KeyCode key) {
			Input.s_Pending.Add(key);
		}

		static List<MonoBehaviour> ActiveScripts() {
			return s_Behaviours.FindAll(b => b.m_Awoken && !b.m_Destroyed && b.m_GameObject.activeInHierarchy);
		}

		static void Phase(string message) {
			foreach(MonoBehaviour b in s_Behaviours.FindAll(x => x.m_On && x.m_Started)) {
				MethodInfo m = FindMethod(b.GetType(), message, 0);
				if(m != null && b.m_On)
					Invoke(b, m, null);
			}
		}

		/// <summary>Awake once the object is active in the hierarchy; OnEnable/OnDisable as it runs or stops.</summary>
		internal static void UpdateState(MonoBehaviour b) {
			if(s_Suspend > 0 || b.m_Destroyed || b.m_Dying || b.m_GameObject == null)
				return;
			GameObject g = b.m_GameObject;
			if(!b.m_Awoken && g.activeInHierarchy) {
				b.m_Awoken = true;
				CallMessage(b, "Awake");
			}
			bool on = b.m_Awoken && b.m_Enabled && !b.m_Destroyed && !b.m_Dying && g.activeInHierarchy;
			if(on && !b.m_On) {
				b.m_On = true;
				CallMessage(b, "OnEnable");
			} else if(!on && b.m_On) {
				b.m_On = false;
				CallMessage(b, "OnDisable");
			}
			if(!g.activeInHierarchy)
				StopCoroutines(b);
		}

		/// <summary>Brings every script of the object and its children up to date with their active state.</summary>
		internal static void Refresh(GameObject g) {
			if(s_Suspend > 0 || g == null || g.m_Destroyed)
				return;
			foreach(Component c in g.m_Components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if(mb != null)
					UpdateState(mb);
			}
			foreach(Transform child in g.m_Transform.m_Children.ToArray())
				Refresh(child.m_GameObject);
		}

		/// <summary>The method of that name and arity on the type or its bases, any access.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argCount) {
			(Type, string, int) key = (type, name, argCount);
			MethodInfo found;
			if(s_Methods.TryGetValue(key, out found))
				return found;
			for(Type t = type; t != null && found == null; t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if(m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) {
						found = m;
						break;
					}
			s_Methods[key] = found;
			return found;
		}

		internal static void CallMessage(object target, string name, params object[] args) {
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if(m != null)
				Invoke(target, m, args);
		}

		/// <summary>Calls a script method as the engine does: an exception is reported and the frame goes on;
		/// an IEnumerator result runs as a coroutine.</summary>
		internal static void Invoke(object target, MethodInfo m, object[] args) {
			try {
				IEnumerator routine = m.Invoke(target, args) as IEnumerator;
				MonoBehaviour mb = target as MonoBehaviour;
				if(routine != null && mb != null)
					mb.StartCoroutine(routine);
			} catch(TargetInvocationException e) {
				ReportException(e.InnerException);
			}
		}

		internal static void ReportException(Exception e) {
			Report("[exception] " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if(routine == null)
				return null;
			if(owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			if(owner == null)
				return;
			foreach(Coroutine c in s_Coroutines)
				if(c.m_Owner == owner)
					c.m_Done = true;
		}

		/// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.</summary>
		static void Advance(Coroutine c) {
			while(!c.m_Done) {
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch(Exception e) {
					ReportException(e);
					c.m_Done = true;
					return;
				}
				if(!moved) {
					c.m_Stack.Pop();
					if(c.m_Stack.Count == 0)
						c.m_Done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if(nested != null) {
					c.m_Stack.Push(nested);
					continue;
				}
				c.m_Wait = y;
				c.m_WaitFrame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if(w != null)
					c.m_WaitUntil = Time.s_Time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine c) {
			if(Time.frameCount <= c.m_WaitFrame)
				return false;
			if(c.m_Wait is WaitForSeconds)
				return Time.s_Time + 1e-4 >= c.m_WaitUntil;
			ResourceRequest r = c.m_Wait as ResourceRequest;
			if(r != null)
				return r.isDone;
			Coroutine other = c.m_Wait as Coroutine;
			return other == null || other.m_Done;
		}

		static void RunCoroutines() {
			foreach(Coroutine c in s_Coroutines.ToArray()) {
				if(c.m_Done)
					continue;
				MonoBehaviour o = c.m_Owner;
				if(o.m_Destroyed || !o.m_GameObject.activeInHierarchy)
					c.m_Done = true;
				else if(Ready(c))
					Advance(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
	}
}
