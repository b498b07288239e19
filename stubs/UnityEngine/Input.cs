// Stand-in for the Unity engine's Input: holds what the start feeds (plain; see README).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>The engine's key codes (same values).</summary>
	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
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
	/// Keys come from Engine.PressKey: down (and held) during the next frame only; Mouse0..Mouse6 are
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
