// Stands in for UnityEngine.AudioSource and AudioClip: nothing is heard; a source is "playing" for the
// clip's length (a placeholder for blank clips) on the unscaled clock, or until stopped.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here, so play and one-shot end times come from this value;
		/// Unity reports the clip's real duration.
		/// </summary>
		public float length { get { return 1f; } }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		bool m_Playing;
		float m_End, m_OneShotEnd;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }

		public bool isPlaying
		{
			get { return isActiveAndEnabled && ((m_Playing && (m_Loop || Time.unscaledTime < m_End)) || Time.unscaledTime < m_OneShotEnd); }
		}

		float EndOf(AudioClip c) { return Time.unscaledTime + (m_Pitch > 0f ? c.length / m_Pitch : c.length); }

		public void Play()
		{
			if (!isActiveAndEnabled || m_Clip == null) return;
			m_Playing = true;
			m_End = EndOf(m_Clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!isActiveAndEnabled || clip == null) return;
			m_OneShotEnd = System.Math.Max(m_OneShotEnd, EndOf(clip));
		}

		public void Stop() { m_Playing = false; m_OneShotEnd = 0f; }
		public void Pause() { m_Playing = false; }
	}
}
