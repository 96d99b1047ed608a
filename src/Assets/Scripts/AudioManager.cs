using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [Header("----Audio Source------")]
    [SerializeField] private AudioSource MusicSource;
    [SerializeField] private AudioSource AmbientSource;
    [SerializeField] private AudioSource WeatherSource;
    [SerializeField] private AudioSource UISource;
    [SerializeField] private AudioSource ExtraSource;
    [SerializeField] private AudioSource AlarmSource;

    [Header("-----Ambient Sounds---------")]
    public Sound[] AmbientSounds;

    [Header("-----Weather Sounds---------")]
    public Sound[] WeatherSounds;

    [Header("-----UI Sounds---------")]
    public Sound[] UISounds;

    [Header("-----Extra Sounds---------")]
    public Sound[] ExtraSounds;

    [Header("-----Alarm---------")]
    public Sound[] AlarmSounds;

    // Singleton instance
    /// <summary>
    /// Gets the singleton instance of the AudioManager.
    /// </summary>
    public static AudioManager Instance { get; private set; }

    private float savedMusicTime;
    void Awake()
    {
        // Singleton pattern
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start(){
    }

    /// <summary>
    /// Play weather sounds by name.
    /// </summary>
    /// <param name="_name">The name of the weather sounds to play.</param>
    public void PlayWeatherSound(string _name)
    {
        // Find the sound with the specified name
        Sound s = Array.Find(WeatherSounds, sound => sound.name == _name);

        // Set the weather audio source's clip and volume
        WeatherSource.clip = s.clip;
        WeatherSource.volume = s.volume;

        // Play the weather sound
        WeatherSource.Play();
    }

    /// <summary>
    /// Stop playing weather sounds.
    /// </summary>
    public void StopWeatherSounds()
    {
        WeatherSource.Stop();
    }

    /// <summary>
    /// Play ambient sounds by name.
    /// </summary>
    /// <param name="_name">The name of the ambient sound to play.</param>
    public void PlayAmbientSounds(string _name)
    {
        // Find the sound with the specified name
        Sound s = Array.Find(AmbientSounds, sound => sound.name == _name);
        if (s == null)
        {
            // Handle the case where the sound is not found
            return;
        }

        // Set the ambient audio source's clip and volume
        AmbientSource.clip = s.clip;
        AmbientSource.volume = s.volume;
        

        // Play the ambient sound
        AmbientSource.Play();
    }

    public void StopAmbientSounds()
    {
        AmbientSource.Stop();
    }


    public void PlayExtraSounds(string _name)
    {
        // Find the sound with the specified name
        Sound s = Array.Find(ExtraSounds, sound => sound.name == _name);
        if (s == null)
        {
            // Handle the case where the sound is not found
            return;
        }

        // Set the extra audio source's clip and volume
        ExtraSource.clip = s.clip;
        ExtraSource.volume = s.volume;

        // Play the extra sound
        ExtraSource.Play();
    }


     public void StopExtraSounds()
    {
        ExtraSource?.Stop();
    }



    /// <summary>
    /// Play UI sounds by name.
    /// </summary>
    /// <param name="_name">The name of the UI sound to play.</param>
    public void PlayUISound(string _name)
    {
        // Find the sound with the specified name
        Sound s = Array.Find(UISounds, sound => sound.name == _name);

        // Set the UI audio source's clip and volume
        UISource.clip = s.clip;
        UISource.volume = s.volume;

        // Play the UI sound
        UISource.Play();
    }

    

      public void AlarmSound(string _name)
    {
        // Find the sound with the specified name
        Sound s = Array.Find(AlarmSounds, sound => sound.name == _name);

        // Set the alarm audio source's clip and volume
        AlarmSource.clip = s.clip;
        AlarmSource.volume = s.volume;

        // Play the alarm sound
        AlarmSource.Play();
    }
}
