// Stand-in for the Unity engine's AnimationCurve and Keyframe (plain; see README).
using System;

namespace UnityEngine {
	public struct Keyframe {
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) {
		}

		public Keyframe(float time, float value, float inTangent, float outTangent) : this() {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public int tangentMode { get; set; }
	}

	/// <summary>Cubic Hermite between keys with their tangents, clamped to the first and last key.</summary>
	[Serializable]
	public class AnimationCurve {
		Keyframe[] m_Keys = new Keyframe[0];

		public AnimationCurve() {
		}

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set {
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		/// <summary>
		/// Times outside the keys always clamp to the end values; there is no preWrapMode or
		/// postWrapMode to loop or ping-pong as in Unity.
		/// </summary>
		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if(n == 0)
				return 0f;
			if(time <= m_Keys[0].time)
				return m_Keys[0].value;
			if(time >= m_Keys[n - 1].time)
				return m_Keys[n - 1].value;
			int i = 1;
			while(m_Keys[i].time < time)
				i++;
			Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if(dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
				+ (t3 - t2) * k1.inTangent * dt + (-2f * t3 + 3f * t2) * k1.value;
		}
	}
}
