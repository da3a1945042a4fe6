/*
 * Plays one looping song at a time for MusicPlayer. PlaySong cross-fades: the song that was
 * playing fades out over fadeOutDuration while the new one (loaded from Resources under
 * "Audio/Music/") fades in to its own volume over fadeInDuration; a null song just fades the
 * music out. The fades advance in Update. Pause and Resume follow the application's pause, and
 * isMuted silences the music without stopping it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager
{
	private const string RESOURCE_PATH = "Audio/Music/";

	public AudioManager audioManager;
	public GameObject gameObject;

	public float fadeInDuration = 0.5f;
	public float fadeOutDuration = 0.5f;

	// The song playing (or fading in); null when no music plays.
	public MusicSong currentSong;
	public bool isPaused;

	private bool _isMuted;

	// At most two sources: the current song and the one fading out.
	private List<AudioSource> _sources = new List<AudioSource>();
	private AudioSource _currentSource;
	private AudioSource _fadingSource;

	// The durations are taken when a song starts, so later changes do not alter a running fade.
	private float _fadeInDuration;
	private float _fadeInTime;
	private float _fadeOutDuration;
	private float _fadeOutTime;
	private float _fadeOutStartVolume;

	public MusicManager(AudioManager audioManager)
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
			for (int i = 0; i < this._sources.Count; i++)
			{
				this._sources[i].mute = value;
			}
		}
	}

	// ---------------------------------------------------------------------------
	public void PlaySong(MusicSong song)
	{
		if (song == this.currentSong)
		{
			return;
		}

		// A song still fading out from an earlier change is cut off.
		if (this._fadingSource != null)
		{
			this._fadingSource.Stop();
		}
		this._fadingSource = this._currentSource;
		if (this._fadingSource != null)
		{
			this._fadeOutStartVolume = this._fadingSource.volume;
			this._fadeOutDuration = this.fadeOutDuration;
			this._fadeOutTime = 0f;
		}

		this.currentSong = song;
		this._currentSource = null;

		if (song != null)
		{
			AudioSource source = this.GetFreeSource();
			source.clip = Resources.Load(RESOURCE_PATH + song.resourcePath) as AudioClip;
			source.loop = true;
			source.volume = 0f;
			source.mute = this._isMuted;
			this._currentSource = source;
			this._fadeInDuration = this.fadeInDuration;
			this._fadeInTime = 0f;
			if (!this.isPaused)
			{
				source.Play();
			}
		}
	}

	public void Pause()
	{
		if (this.isPaused)
		{
			return;
		}
		this.isPaused = true;
		if (this._currentSource != null)
		{
			this._currentSource.Pause();
		}
		if (this._fadingSource != null)
		{
			this._fadingSource.Pause();
		}
	}

	public void Resume()
	{
		if (!this.isPaused)
		{
			return;
		}
		this.isPaused = false;
		if (this._currentSource != null)
		{
			this._currentSource.Play();
		}
		if (this._fadingSource != null)
		{
			this._fadingSource.Play();
		}
	}

	public void Update()
	{
		if (this.isPaused)
		{
			return;
		}
		float deltaTime = Time.deltaTime;

		if (this._fadingSource != null)
		{
			this._fadeOutTime += deltaTime;
			float percent = GetFadePercent(this._fadeOutTime, this._fadeOutDuration);
			this._fadingSource.volume = this._fadeOutStartVolume * (1f - percent);
			if (percent >= 1f)
			{
				this._fadingSource.Stop();
				this._fadingSource = null;
			}
		}

		if (this._currentSource != null)
		{
			this._fadeInTime += deltaTime;
			float percent = GetFadePercent(this._fadeInTime, this._fadeInDuration);
			this._currentSource.volume = this.currentSong.volume * percent;
		}
	}

	// ---------------------------------------------------------------------------
	private static float GetFadePercent(float time, float duration)
	{
		if (duration <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01(time / duration);
	}

	private AudioSource GetFreeSource()
	{
		for (int i = 0; i < this._sources.Count; i++)
		{
			AudioSource source = this._sources[i];
			if (source != this._currentSource && source != this._fadingSource)
			{
				return source;
			}
		}
		AudioSource newSource = this.gameObject.AddComponent<AudioSource>();
		this._sources.Add(newSource);
		return newSource;
	}
}
