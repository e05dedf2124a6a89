using UnityEngine;

/// <summary>
/// Background music player: holds the music clips and their AudioSource. It keeps which clip was asked for,
/// whether it loops and the music volume from the options; AudioAmountManager stops its sources.
/// </summary>
[System.Serializable]
public class MusicObject : MonoBehaviour
{
	public AudioClip[] musicClips;
	public int musicIndex = -1;
	public bool isLoop;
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
		if(audioSource != null && musicClips != null && index >= 0 && index < musicClips.Length) audioSource.clip = musicClips[index];
	}

	/// <summary>Volume 0..1.</summary>
	public virtual void setVolume(float value)
	{
		volume = value;
	}
}
