using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Caps the sounds heard at once. Each Add hands a clip to an AudioSource and books that source
/// for the clip's length. Once maxAmount sounds are booked, a new one pushes out the oldest booked
/// sound of a lower AudioPriorityKind, or is refused and its source stopped. Times are real
/// seconds, as sound does not slow down with the time scale.
/// </summary>
public static class AudioAmountManager
{
	public static int maxAmount = 16;
	// Enemy death voices are kept this many seconds apart.
	public static float enemyDeadSoundInterval = 1.0f;
	
	class Booking
	{
		public AudioSource source;
		public AudioPriorityKind kind;
		public float endTime;
	}
	
	static List<Booking> bookings = new List<Booking>();
	static GameObject holder;
	static List<AudioSource> sources = new List<AudioSource>();
	static List<int> sourcePriority = new List<int>();
	static float lastEnemyDeadSound = -1000;
	
	/// <summary>
	/// Plays through an idle source made here with that priority (0 highest, 256 lowest), or a new
	/// one. Callers may keep the source and play through it again.
	/// </summary>
	public static AudioSource Add(int _priority, AudioClip _clip, AudioPriorityKind _kind, bool _limited)
	{
		if(!holder)
		{
			holder = new GameObject("AudioAmountManager");
			sources.Clear();
			sourcePriority.Clear();
		}
		removeEnded();
		AudioSource source = null;
		for(int i = 0; i < sources.Count && source == null; i++)
			if(sourcePriority[i] == _priority && getBooking(sources[i]) == null)
				source = sources[i];
		if(source == null)
		{
			source = holder.AddComponent<AudioSource>();
			sources.Add(source);
			sourcePriority.Add(_priority);
		}
		Add(source, _clip, _kind, _limited);
		return source;
	}
	
	/// <summary>
	/// A source plays one clip at a time, so a new clip replaces its booking. An unlimited sound is
	/// always booked.
	/// </summary>
	public static void Add(AudioSource _source, AudioClip _clip, AudioPriorityKind _kind, bool _limited)
	{
		removeEnded();
		Booking booking = getBooking(_source);
		if(booking != null)
			bookings.Remove(booking);
		if(_limited && bookings.Count >= maxAmount)
		{
			Booking lowest = null;
			foreach(Booking b in bookings)
				if(b.kind < _kind && (lowest == null || b.kind < lowest.kind))
					lowest = b;
			if(lowest == null)
			{
				_source.Stop();
				return;
			}
			lowest.source.Stop();
			bookings.Remove(lowest);
		}
		booking = new Booking();
		booking.source = _source;
		booking.kind = _kind;
		booking.endTime = Time.realtimeSinceStartup + (_clip ? _clip.length : 0);
		bookings.Add(booking);
		_source.clip = _clip;
		_source.Play();
	}
	
	/// <summary>
	/// Stops every booked sound and forgets it; the sources stay for reuse.
	/// </summary>
	public static void Clear()
	{
		foreach(Booking b in bookings)
			if(b.source)
				b.source.Stop();
		bookings.Clear();
	}
	
	public static void StopMusic()
	{
		MusicObject music = Object.FindObjectOfType(typeof(MusicObject)) as MusicObject;
		if(music)
			foreach(AudioSource source in music.GetComponentsInChildren<AudioSource>())
				source.Stop();
	}
	
	public static bool canPlayEnemyDeadSound()
	{
		return Time.realtimeSinceStartup - lastEnemyDeadSound >= enemyDeadSoundInterval;
	}
	
	public static void setUsePlayEnemyDeadSound()
	{
		lastEnemyDeadSound = Time.realtimeSinceStartup;
	}
	
	static Booking getBooking(AudioSource _source)
	{
		foreach(Booking b in bookings)
			if(b.source == _source)
				return b;
		return null;
	}
	
	static void removeEnded()
	{
		bookings.RemoveAll(b => !b.source || b.endTime <= Time.realtimeSinceStartup);
	}
}
