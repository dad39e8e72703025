// Stand-in for Unity's engine (UnityEngine.AudioSource): playback state without sound, timed by the clip's length in unscaled time.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Loop;
		bool playing;
		float playStart;
		float oneShotEnd = -1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }

		/// <summary>Clamped to 0..1, as Unity does.</summary>
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		public bool loop { get { return m_Loop; } set { m_Loop = value; } }

		/// <summary>True from Play until Stop, or until a clip that does not loop has run its length; one shots count too.</summary>
		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				bool main = playing && m_Clip != null && (m_Loop || now - playStart < m_Clip.length);
				return main || now < oneShotEnd;
			}
		}

		/// <summary>Starts the clip from its beginning; a disabled source does not play, as in Unity.</summary>
		public void Play()
		{
			if (!isActiveAndEnabled || m_Clip == null) return;
			playing = true;
			playStart = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
			oneShotEnd = -1f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		/// <summary>Plays over the current clip without replacing it.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!isActiveAndEnabled || clip == null) return;
			oneShotEnd = Mathf.Max(oneShotEnd, Time.realtimeSinceStartup + clip.length);
		}
	}
}
