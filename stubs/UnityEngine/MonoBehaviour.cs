// Stand-in for the Unity engine's MonoBehaviour, ScriptableObject and coroutine types (plain; see README).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>A script. Its messages (Awake, Start, Update...) are found by name at any access level.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool m_Awoken, m_Started, m_On;

		/// <summary>Runs the routine to its first yield now, the rest in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			return (T)CreateInstance(typeof(T));
		}

		/// <summary>Constructor, then Awake and OnEnable if the class has them.</summary>
		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.Created();
			return so;
		}

		internal override void Created() {
			Engine.CallMessage(this, "Awake");
			Engine.CallMessage(this, "OnEnable");
		}

		internal override void DestroyNow() {
			m_Dying = true;
			Engine.CallMessage(this, "OnDisable");
			Engine.CallMessage(this, "OnDestroy");
			base.DestroyNow();
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame;
		internal double m_WaitUntil;
		internal bool m_Done;
	}

	/// <summary>Waits that many seconds of scaled game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_Seconds;

		public WaitForSeconds(float seconds) {
			m_Seconds = seconds;
		}
	}
}
