// Stand-in for Unity's engine (UnityEngine.Events): UnityAction and UnityEvent, as Button.onClick uses them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		/// <summary>The copy Instantiate gives a cloned component: same listeners, rebound into the clone.</summary>
		internal abstract UnityEventBase CloneWith(Dictionary<object, object> map);
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		/// <summary>Calls a copy of the list, so listeners added or removed meanwhile wait for the next call.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) call();
		}

		internal override UnityEventBase CloneWith(Dictionary<object, object> map)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
			foreach (UnityAction call in calls) copy.calls.Add((UnityAction)Cloner.CopyListener(call, map));
			return copy;
		}
	}

}
