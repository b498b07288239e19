// Stand-in for the Unity engine's Input: holds what the start feeds (plain; see README).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>The keys and mouse buttons the game asks about.</summary>
	public enum KeyCode {
		Escape, Space, LeftShift, RightShift,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5,
	}

	public enum TouchPhase {
		Began, Moved, Stationary, Ended, Canceled,
	}

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public struct AccelerationEvent {
		public Vector3 acceleration { get; set; }
		public float deltaTime { get; set; }
	}

	/// <summary>
	/// Keys come from Engine.PressKey: down (and held) during the next frame only; Mouse0..Mouse5 are
	/// the mouse buttons. mousePosition and touches hold what the start sets.
	/// </summary>
	public static class Input {
		internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } set { s_Touches = value ?? new Touch[0]; } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static AccelerationEvent[] accelerationEvents { get { return new AccelerationEvent[0]; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }

		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return s_Down.Contains(KeyCode.Mouse0 + button); }

		internal static void BeginFrame() {
			s_Down.Clear();
			s_Down.UnionWith(s_Pending);
			s_Pending.Clear();
		}

		internal static void EndFrame() {
			s_Down.Clear();
		}

		internal static void Reset() {
			s_Pending.Clear();
			s_Down.Clear();
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
