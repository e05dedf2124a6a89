using UnityEngine;

/// <summary>
/// Background music player: holds the music clips and their AudioSource. It keeps which clip plays,
/// whether it loops and the music volume from the options.
/// </summary>
[System.Serializable]
public class MusicObject : MonoBehaviour
{
	public AudioClip[] musicClips;
	public int musicIndex = -1;
	public bool isLoop;
	public bool isPlaying;
	public float volume = 1f;
	private AudioSource audioSource;

	public virtual void Awake()
	{
		audioSource = GetComponent(typeof(AudioSource)) as AudioSource;
		volume = ConstInstance.getMusicVolume() / 100f;
	}

	public virtual void PlayMusic(int index, bool loop)
	{
		musicIndex = index;
		isLoop = loop;
		isPlaying = true;
		if(audioSource != null && musicClips != null && index >= 0 && index < musicClips.Length) audioSource.clip = musicClips[index];
	}

	public virtual void StopMusic()
	{
		isPlaying = false;
		if(audioSource != null) audioSource.Stop();
	}

	/// <summary>Volume 0..1.</summary>
	public virtual void setVolume(float value)
	{
		volume = value;
	}
}
