// Stand-in for Unity's engine (UnityEngine.Behaviour, MonoBehaviour): enabled with OnEnable/OnDisable, coroutines and print.
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		/// <summary>Lifecycle state the engine keeps: Awake sent, OnEnable sent (and not yet OnDisable), Start sent.</summary>
		internal bool awoken, isOn, started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EngineLoop.Refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return isOn; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine at once up to its first yield; it then resumes in the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.finished = true;
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
