using UnityEngine;

/// <summary>
/// One source for short effects and one looping source for the background music.
/// </summary>
public sealed class SoundManager : Singleton<SoundManager>
{
	private AudioSource sePlayer;
	private AudioSource bgmPlayer;

	private void Awake()
	{
		sePlayer = gameObject.AddComponent<AudioSource>();
		bgmPlayer = gameObject.AddComponent<AudioSource>();
		bgmPlayer.loop = true;
	}

	/// <summary>
	/// PlayOneShot lets effects overlap instead of cutting each other off.
	/// </summary>
	public void SEPlay(AudioClip _clip)
	{
		sePlayer.PlayOneShot(_clip);
	}

	public void BGMPlay(AudioClip _clip)
	{
		bgmPlayer.clip = _clip;
		bgmPlayer.Play();
	}

	public void BGMStop()
	{
		bgmPlayer.Stop();
	}

	public void BGMSetVolume(float _volume)
	{
		bgmPlayer.volume = _volume;
	}

	/// <summary>
	/// Returns the new volume, so a fade can stop once it reaches 0.
	/// </summary>
	public float BGMSumVolume(float _delta)
	{
		bgmPlayer.volume += _delta;
		return bgmPlayer.volume;
	}
}
