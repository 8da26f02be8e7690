// Stands in for UnityEngine.Animator (keeps the parameters it is given; no state machine runs)
// and AnimationCurve (keys evaluated by straight lines between them, clamped at both ends).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		[SerializeField] float m_Speed = 1f;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		/// <summary>
		/// The trigger stays set, since no transition ever consumes it; Unity clears a trigger when
		/// a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		/// <summary>Accepted; there are no states to run.</summary>
		public void Play(string stateName) { }
	}

	[Serializable]
	public struct Keyframe
	{
		[SerializeField] float m_Time, m_Value;

		public Keyframe(float time, float value) { m_Time = time; m_Value = value; }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { m_Keys = keys ?? new Keyframe[0]; }
		public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } set { m_Keys = value ?? new Keyframe[0]; } }

		public float Evaluate(float time)
		{
			if (m_Keys == null || m_Keys.Length == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			for (int i = 1; i < m_Keys.Length; i++)
			{
				Keyframe a = m_Keys[i - 1], b = m_Keys[i];
				// Straight lines between keys; Unity interpolates with each key's tangents, so
				// values between keys can differ.
				if (time <= b.time) return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}
}
