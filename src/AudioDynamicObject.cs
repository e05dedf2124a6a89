using UnityEngine;

/// <summary>
/// Sound set of an object (drop item, enemy voice), played through AudioAmountManager when the
/// game asks for it.
/// </summary>
[System.Serializable]
public class AudioDynamicObject : MonoBehaviour
{
	public AudioClip[] clips = new AudioClip[0];
	public AudioPriorityKind priorityKind = AudioPriorityKind.NORMAL;
	public int priority = 128;
	
	/// <summary>
	/// Plays a clip picked at random; nothing without clips.
	/// </summary>
	public virtual void PlaySound()
	{
		if(clips.Length > 0)
			AudioAmountManager.Add(priority, clips[Random.Range(0, clips.Length)], priorityKind, true);
	}
	
	public virtual void PlaySound(AudioSource target_audio)
	{
		if(clips.Length > 0)
			AudioAmountManager.Add(target_audio, clips[Random.Range(0, clips.Length)], priorityKind, true);
	}
}
