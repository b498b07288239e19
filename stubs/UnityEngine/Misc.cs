// Stand-in for the Unity engine's rendering, audio, animation, GUI and Android types and attributes: they hold values and do nothing else (plain; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Flags]
	public enum HideFlags {
		/// <summary>
		/// DontSave is 4 and HideAndDontSave is 13 here, while Unity gives them 52 and 61, so a
		/// flag stored as a number means something else in each.
		/// </summary>
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13,
	}

	public class Texture : Object { }
	public class Mesh : Object { }
	public sealed class AnimationClip : Object { }

	public class Material : Object {
		public Color color { get; set; } = Color.white;
	}

	public sealed class AudioClip : Object {
		/// <summary>Seconds; 0 for a placeholder clip.</summary>
		public float length { get; internal set; }
	}

	public class Renderer : Component {
		Material m_Material;

		public bool enabled { get; set; } = true;

		public Material material {
			get { if(m_Material == null) m_Material = new Material(); return m_Material; }
			set { m_Material = value; }
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component {
		public bool enabled { get; set; } = true;

		/// <summary>No physics here: never hits.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class Collision { }

	public sealed class Camera : Behaviour {
		public Color backgroundColor { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;

		/// <summary>The first active, enabled camera tagged "MainCamera", else the first active, enabled camera.</summary>
		public static Camera main {
			get {
				Camera any = null;
				foreach(Object o in Engine.s_Objects) {
					Camera c = o as Camera;
					if(c == null || c.m_Destroyed || !c.enabled || !c.gameObject.activeInHierarchy)
						continue;
					if(c.gameObject.tag == "MainCamera")
						return c;
					if(any == null)
						any = c;
				}
				return any;
			}
		}

		/// <summary>
		/// The position argument is ignored: both methods give the ray from the camera's position
		/// along its forward axis, where Unity casts the ray through the given screen or viewport
		/// point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
		public Ray ViewportPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }

		public Vector3 WorldToViewportPoint(Vector3 position) {
			// x and y are always 0.5, the viewport centre, unlike Unity, which projects the point
			// onto the viewport; z is the depth along the camera's forward axis.
			return new Vector3(0.5f, 0.5f, Vector3.Dot(position - transform.position, transform.forward));
		}
	}

	public sealed class ParticleSystem : Component {
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
	}

	public sealed class AnimationState {
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
	}

	/// <summary>Keeps a state per clip name (made on first use); plays nothing.</summary>
	public sealed class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if(!m_States.TryGetValue(name, out s))
					m_States[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Other clips stay enabled, unlike Unity, whose default Play stops the other animations in
		/// the same layer.
		/// </summary>
		public void Play(string animation) { this[animation].enabled = true; this[animation].time = 0f; }
		/// <summary>
		/// fadeLength is ignored, so the clip switches at once instead of blending in over that
		/// time as in Unity.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Sample() { }
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// time never advances and isPlaying stays true until Stop or Pause, whereas Unity clears
		/// isPlaying when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }
	}

	public sealed class AudioListener : Behaviour {
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}

	public static class GUILayout {
		/// <summary>
		/// Always false and nothing is drawn, where Unity returns true on the frame the button is
		/// clicked; TextField likewise gives back its text unchanged.
		/// </summary>
		public static bool Button(string text) { return false; }
		public static string TextField(string text) { return text; }
	}

	public sealed class GUIStyle { }

	public sealed class GUIContent {
		public string text { get; set; }
	}

	public sealed class Event {
		static readonly Event s_Current = new Event();

		public static Event current { get { return s_Current; } }
		public bool control { get; set; }
	}

	/// <summary>The Java bridge: answers with empty objects and default values.</summary>
	public class AndroidJavaObject {
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }

		internal static T Answer<T>() {
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) { return Answer<T>(); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
	}

	public abstract class PropertyAttribute : Attribute {
		protected PropertyAttribute() { }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min, max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute {
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>AddComponent adds the required component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type Required;

		public RequireComponent(Type requiredComponent) { Required = requiredComponent; }
	}
}

namespace UnityEngine.Serialization {
	/// <summary>Present so that `using UnityEngine.Serialization;` resolves (an empty namespace is not kept in the assembly).</summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute {
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
