// Stand-in for the Unity 4 engine (UnityEngine): MonoBehaviour (Invoke, coroutines, print), Coroutine, WaitForSeconds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled;
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) Engine.Stop(c); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal double m_WaitUntil;
		internal int m_WaitFrame;
	}

	/// <summary>
	/// Unlike Unity, WaitForSeconds and Coroutine do not derive from YieldInstruction here. They
	/// only hold state.
	/// </summary>
	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
