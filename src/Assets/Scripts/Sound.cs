/*
 * A named audio clip, with a volume the Inspector limits to 0 to 1.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)] public float volume = 1f;
}
