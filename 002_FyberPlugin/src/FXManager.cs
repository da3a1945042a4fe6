/*
 * Plays sound effects by name for FXPlayer. Clips are loaded once from Resources under
 * "Audio/FX/" and kept. Each PlaySound takes a source from a small pool of AudioSources on the
 * audio manager's GameObject (a free one, else a new one, else the one started longest ago),
 * sets its clip, volume, pan and pitch, and plays it now or after a delay. Nothing plays while
 * muted (isMuted, which SettingsData.Init sets from the sound setting); muting also silences the
 * extra sources others register, such as the zoo's crowd loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FXManager
{
	private const string RESOURCE_PATH = "Audio/FX/";
	private const int MAX_SOURCES = 16;

	public AudioManager audioManager;
	public GameObject gameObject;

	private bool _isMuted;

	private Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

	// Least recently started first, so when all are busy the first one is taken.
	private List<AudioSource> _sources = new List<AudioSource>();
	private List<AudioSource> _extraSources = new List<AudioSource>();

	// Sources waiting for their delay to run out, with the seconds left.
	private List<AudioSource> _delayedSources = new List<AudioSource>();
	private List<float> _delays = new List<float>();

	public FXManager(AudioManager audioManager)
	{
		this.audioManager = audioManager;
		this.gameObject = audioManager.gameObject;
	}

	public bool isMuted
	{
		get { return this._isMuted; }
		set
		{
			this._isMuted = value;
			this.UpdateMute();
		}
	}

	// ---------------------------------------------------------------------------
	public AudioClip LoadAudioClip(string name)
	{
		AudioClip clip;
		if (!this._clips.TryGetValue(name, out clip))
		{
			clip = Resources.Load(RESOURCE_PATH + name) as AudioClip;
			this._clips[name] = clip;
		}
		return clip;
	}

	public AudioSource PlaySound(string name)
	{
		return this.PlaySound(name, 1f, 0f, 1f, 0f);
	}

	public AudioSource PlaySound(string name, float volume)
	{
		return this.PlaySound(name, volume, 0f, 1f, 0f);
	}

	public AudioSource PlaySound(string name, float volume, float pan, float pitch)
	{
		return this.PlaySound(name, volume, pan, pitch, 0f);
	}

	public AudioSource PlaySound(string name, float volume, float pan, float pitch, float delay)
	{
		AudioSource source = this.GetSource();
		// A reused source may still have a volume fade from its last sound.
		Go.killAllTweensWithTarget(source);

		source.clip = this.LoadAudioClip(name);
		source.loop = false;
		source.volume = volume;
		source.panStereo = pan;
		source.pitch = pitch;

		source.mute = this._isMuted;

		if (delay > 0f)
		{
			this._delayedSources.Add(source);
			this._delays.Add(delay);
		}
		else if (!this._isMuted)
		{
			source.Play();
		}
		return source;
	}

	// ---------------------------------------------------------------------------
	public void AddExtraAudioSource(AudioSource source)
	{
		if (this._extraSources.Contains(source))
		{
			return;
		}
		this._extraSources.Add(source);
		source.mute = this._isMuted;
	}

	public void RemoveExtraAudioSource(AudioSource source)
	{
		this._extraSources.Remove(source);
	}

	public void Update()
	{
		for (int i = this._delayedSources.Count - 1; i >= 0; i--)
		{
			this._delays[i] -= Time.deltaTime;
			if (this._delays[i] <= 0f)
			{
				AudioSource source = this._delayedSources[i];
				this._delayedSources.RemoveAt(i);
				this._delays.RemoveAt(i);
				if (!this._isMuted)
				{
					source.Play();
				}
			}
		}
	}

	// ---------------------------------------------------------------------------
	private void UpdateMute()
	{
		for (int i = 0; i < this._sources.Count; i++)
		{
			this._sources[i].mute = this._isMuted;
		}
		for (int i = 0; i < this._extraSources.Count; i++)
		{
			this._extraSources[i].mute = this._isMuted;
		}
	}

	private AudioSource GetSource()
	{
		AudioSource source = null;
		for (int i = 0; i < this._sources.Count; i++)
		{
			AudioSource candidate = this._sources[i];
			if (!candidate.isPlaying && !this._delayedSources.Contains(candidate))
			{
				source = candidate;
				break;
			}
		}

		if (source == null)
		{
			if (this._sources.Count < MAX_SOURCES)
			{
				source = this.gameObject.AddComponent<AudioSource>();
			}
			else
			{
				// All busy: the sound started longest ago is cut off.
				source = this._sources[0];
				source.Stop();
				int delayIndex = this._delayedSources.IndexOf(source);
				if (delayIndex >= 0)
				{
					this._delayedSources.RemoveAt(delayIndex);
					this._delays.RemoveAt(delayIndex);
				}
			}
		}

		this._sources.Remove(source);
		this._sources.Add(source);
		return source;
	}
}
