/*
 * Creates a scene object that carries the single AudioListener and owns the music and effects
 * managers. It forwards per-frame updates and application pause and resume to them, and only music
 * reacts to pause and resume.
 */
using UnityEngine;

public class AudioManager
{        
    public bool isOtherAudioPlaying;
    public GameObject gameObject;
    public FXManager fxManager;
    public MusicManager musicManager;

    public AudioManager()
    {
        gameObject = new GameObject("AudioManager");
        // We only need one listener!
        gameObject.AddComponent<AudioListener>();
        // Both managers are handed this instance as their owner.
        musicManager = new MusicManager(this);
        fxManager = new FXManager(this);
    }

    public void Start()
    {
    }

    public void Update()
    {
        // Update all the different objects
        // Music takes priority
        musicManager.Update();
        fxManager.Update();
    }



    public void HandleApplicationPause()
    {
        musicManager.Pause();
    }

    public void HandleApplicationResume()
    {
        musicManager.Resume();
    }
}
