/*
 * Wraps one AudioSource on its own new GameObject and offers chainable setters, so callers can
 * configure and play a clip in one expression. Create must be used, because it is what assigns
 * source.
 */
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public static AudioObject Create()
	{
		GameObject go = new GameObject("AudioObject");
		AudioObject audioObj = go.AddComponent<AudioObject>();
		audioObj.source = go.AddComponent<AudioSource>();
		return audioObj;
	}
	
	public bool IsPlaying
	{
		get
		{
			return this.source.isPlaying;
		}
	}
	
	public float pitch
	{
		get
		{
			return this.source.pitch;
		}
		set
		{
			// Values outside 0.5 to 3 are clamped, so 4 becomes 3.
			this.source.pitch = Mathf.Clamp(value, 0.5f, 3f);
		}
	}
	
	public float volume
	{
		get
		{
			return this.source.volume;
		}
		set
		{
			this.source.volume = value;
		}
	}
	
	public AudioObject Play()
	{
		// A looping clip that is already playing is not restarted; a non-looping clip restarts
		// from the beginning on every call.
		if (!this.source.isPlaying && this.source.loop || !this.source.loop)
		{
			this.source.Play();
		}
		
		return this;
	}
	
	public AudioObject SetPriority(int priority)
	{
		// Unity priority runs from 0 to 255, with 0 the most important.
		this.source.priority = Mathf.Clamp(priority, 0, 255);
		return this;
	}
	
	public AudioObject Play(AudioClip clip, bool loop, float volume, float pitch, bool OnAwake)
	{
		this.Set(clip, loop, volume, pitch, OnAwake);
		this.source.priority = 0;
		this.Play();
		return this;
	}
	
	public AudioObject Set(AudioClip clip, bool loop, float volume, float pitch, bool OnAwake = false)
	{
		this.source.clip = clip;
		this.source.loop = loop;
		this.source.volume = volume;
		this.source.pitch = pitch;
		this.source.playOnAwake = OnAwake;
		return this;
	}
	
	public AudioObject Stop()
	{
		this.source.Stop();
		return this;
	}
	
	public AudioSource source;
}
