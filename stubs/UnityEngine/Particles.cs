// Stands in for UnityEngine.ParticleSystem (its MainModule and MinMaxCurve) and ParticleSystemRenderer:
// holders of their settings; a system "plays" for its duration (or until stopped when looping), no particles.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_Loop = true;
		[SerializeField] MinMaxCurve m_StartRotation;
		[SerializeField] float m_StartSize = 1f;
		bool m_Playing;
		float m_Started;

		public MainModule main { get { return new MainModule(this); } }
		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public bool isPlaying { get { return m_Playing && gameObject.activeInHierarchy && (m_Loop || Time.time < m_Started + m_Duration); } }

		/// <summary>Plays this system and the ones below it, as Unity does by default.</summary>
		public void Play()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) { p.m_Playing = true; p.m_Started = Time.time; }
		}

		public void Stop()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = false;
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }

			public float duration { get { return ps.m_Duration; } set { ps.m_Duration = value; } }
			public bool loop { get { return ps.m_Loop; } set { ps.m_Loop = value; } }
			public MinMaxCurve startRotation { get { return ps.m_StartRotation; } set { ps.m_StartRotation = value; } }
		}

		/// <summary>
		/// Keeps only a constant, unlike Unity's MinMaxCurve, which also has a mode, curves and a
		/// two-constant range.
		/// </summary>
		[Serializable]
		public struct MinMaxCurve
		{
			[SerializeField] float m_Constant;

			public MinMaxCurve(float constant) { m_Constant = constant; }
			public float constant { get { return m_Constant; } set { m_Constant = value; } }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		[SerializeField] float m_LengthScale = 2f;
		[SerializeField] float m_VelocityScale;

		public float lengthScale { get { return m_LengthScale; } set { m_LengthScale = value; } }
		public float velocityScale { get { return m_VelocityScale; } set { m_VelocityScale = value; } }
	}
}
