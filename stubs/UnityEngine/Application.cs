// Stand-in for the Unity engine's Application, Time, Random, Screen, SystemInfo, QualitySettings and Debug (plain; see README).
namespace UnityEngine {
	public enum ThreadPriority {
		Low,
	}

	public enum DeviceType {
		Handheld,
	}

	/// <summary>Device actions print one line through Engine.Report.</summary>
	public static class Application {
		internal static string s_DataPath;

		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
		/// <summary>The data folder given to Engine.Init.</summary>
		public static string persistentDataPath { get { return s_DataPath; } }
		public static int targetFrameRate { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		/// <summary>
		/// Only print; unlike Unity, no scene loads and no URL opens.
		/// </summary>
		public static void LoadLevel(string name) { Engine.Report("[application] load level " + name); }
		public static void LoadLevelAsync(string levelName) { Engine.Report("[application] load level " + levelName); }
		public static void OpenURL(string url) { Engine.Report("[application] open URL " + url); }
		/// <summary>Does what Engine.Quit does.</summary>
		public static void Quit() { Engine.Quit(); }
	}

	/// <summary>deltaTime = Engine.FrameStep * timeScale of the current frame; time is the scaled sum.</summary>
	public static class Time {
		internal static double s_Time, s_Realtime;
		static float s_DeltaTime, s_Scale = 1f;
		static int s_Frame;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return (float)s_Time; } }
		public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
		public static int frameCount { get { return s_Frame; } }
		public static float timeScale { get { return s_Scale; } set { s_Scale = value < 0f ? 0f : value; } }

		internal static void BeginFrame() {
			s_Frame++;
			s_DeltaTime = Engine.FrameStep * s_Scale;
			s_Time += s_DeltaTime;
			s_Realtime += Engine.FrameStep;
		}

		internal static void Reset() {
			s_Time = s_Realtime = 0.0;
			s_Scale = 1f;
			s_Frame = 0;
			s_DeltaTime = Engine.FrameStep;
		}
	}

	/// <summary>Seeded; Range(int, int) excludes max, Range(float, float) includes it.</summary>
	public static class Random {
		static int s_Seed;
		/// <summary>
		/// Seeded with 0 from the start, so each run gives the same draws; Unity picks a fresh seed
		/// each start.
		/// </summary>
		static System.Random s_Rng = new System.Random(0);

		public static int seed {
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		public static float value { get { return (float)s_Rng.NextDouble(); } }

		public static int Range(int min, int max) {
			return max > min ? (int)s_Rng.NextInt64(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + (float)s_Rng.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Settable fixed sizes; Unity's width and height are read-only and report the real screen.
	/// </summary>
	public static class Screen {
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public static class SystemInfo {
		public static string deviceModel { get; set; } = "Stand-in Phone";
		public static string deviceName { get; set; } = "Stand-in";
		public static string graphicsDeviceName { get; set; } = "Stand-in GPU";
		public static DeviceType deviceType { get; set; } = DeviceType.Handheld;
		public static string deviceUniqueIdentifier { get; set; } = "0123456789abcdef";
		public static string operatingSystem { get; set; } = "Android OS 7.1.2 / API-25";
		/// <summary>Megabytes.</summary>
		public static int systemMemorySize { get; set; } = 2048;
	}

	public static class QualitySettings {
		/// <summary>
		/// Empty: unlike Unity, the quality level never changes.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	/// <summary>Prints to standard output (the game's own global Debug class is a different, silent one).</summary>
	public sealed class Debug {
		public static void Log(object message) { Engine.Report("[log] " + message); }
		public static void LogWarning(object message) { Engine.Report("[warning] " + message); }
		public static void LogError(object message) { Engine.Report("[error] " + message); }
		/// <summary>
		/// Empty: Unity's Break pauses the editor.
		/// </summary>
		public static void Break() { }
	}
}
