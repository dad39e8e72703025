// Stand-in for Unity's engine (coroutines): Coroutine, the yield instructions and the scheduler the frame loop resumes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Waits this many scaled seconds: it never ends while Time.timeScale is 0.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Waits this many unscaled seconds.</summary>
	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	/// <summary>There is no physics step: this waits one frame.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool finished;
		// What the routine waits for since its last step, and the frame that step ran in.
		internal int stepFrame;
		internal double waitScaled = -1;
		internal double waitUnscaled = -1;
		internal double elapsed;
		internal Coroutine waitRoutine;
		internal AsyncOperation waitOperation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			// Unity refuses coroutines on an inactive object.
			if (!owner.gameObject.activeInHierarchy || owner.isDestroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running)
			{
				if (c.owner == (object)owner) c.finished = true;
			}
		}

		/// <summary>The frame loop's turn: every routine whose wait is over takes one step.</summary>
		internal static void Resume()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.finished || c.stepFrame >= Time.frameCount) continue;
				if (c.waitScaled >= 0)
				{
					c.elapsed += Time.deltaTime;
					if (c.elapsed < c.waitScaled) continue;
				}
				else if (c.waitUnscaled >= 0)
				{
					c.elapsed += Time.unscaledDeltaTime;
					if (c.elapsed < c.waitUnscaled) continue;
				}
				else if (c.waitRoutine != null)
				{
					if (!c.waitRoutine.finished) continue;
				}
				else if (c.waitOperation != null)
				{
					if (!c.waitOperation.isDone) continue;
				}
				Step(c);
			}
			running.RemoveAll(c => c.finished);
		}

		static void Step(Coroutine c)
		{
			c.stepFrame = Time.frameCount;
			c.waitScaled = -1;
			c.waitUnscaled = -1;
			c.elapsed = 0;
			c.waitRoutine = null;
			c.waitOperation = null;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.finished = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.finished = true;
				Debug.LogException(e);
				return;
			}
			if (c.finished) return;
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.waitScaled = ((WaitForSeconds)y).seconds;
			else if (y is WaitForSecondsRealtime) c.waitUnscaled = ((WaitForSecondsRealtime)y).seconds;
			else if (y is Coroutine) c.waitRoutine = (Coroutine)y;
			else if (y is AsyncOperation) c.waitOperation = (AsyncOperation)y;
			else if (y is IEnumerator)
			{
				// A nested routine runs on the same behaviour, and this one waits for it to end.
				c.waitRoutine = Start(c.owner, (IEnumerator)y);
			}
			// null, WaitForFixedUpdate and anything else wait one frame.
		}
	}
}
