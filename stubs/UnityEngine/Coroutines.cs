// Stands in for Unity's coroutines and yield instructions (WaitForSeconds and friends), Coroutine and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		int waitFrame;
		float wakeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator root)
		{
			this.owner = owner;
			this.root = root;
			stack.Push(root);
		}

		// Runs the routine (and the routines it yields) up to its next wait.
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.LogException(e); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				wait = y;
				waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) wakeTime = Time.time + w.seconds;
				return;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= waitFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= wakeTime;
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				if (c.Ready(endOfFrame)) c.Advance();
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float seconds;
		float until = -1f;
		public WaitForSecondsRealtime(float time) { seconds = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0f) until = Time.realtimeSinceStartup + seconds;
				if (Time.realtimeSinceStartup < until) return true;
				until = -1f;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	/// <summary>
	/// Unlike Unity's AsyncOperation, there is no completed event and no priority here.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int sceneIndex;
		public bool allowSceneActivation { get; set; } = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
