// Stands in for UnityEngine.MonoBehaviour: script components with their lifecycle, coroutines and Invoke timers.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awakened, isOn, started;

		// The object is (or became) active in its hierarchy: Awake once, then OnEnable if enabled.
		internal void BecameActive()
		{
			if (!awakened)
			{
				awakened = true;
				Engine.behaviours.Add(this);
				Engine.Call(this, "Awake");
				if (destroyed) return;
			}
			if (enabledField && !isOn && go.IsLive && go.activeInHierarchy)
			{
				isOn = true;
				Engine.Call(this, "OnEnable");
			}
		}

		internal void BecameInactive()
		{
			Disable();
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}

		internal void Disable()
		{
			if (!isOn) return;
			isOn = false;
			Engine.Call(this, "OnDisable");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true;
		}
		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this) routine.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		/// <summary>
		/// Any repeatRate is stored here, and Invoke passes -1, while Unity throws when the repeat
		/// rate is not above a small positive minimum.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new InvokeTimer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	internal sealed class InvokeTimer
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float due, rate;
		internal bool cancelled;
	}
}
