/*
 * Holds the music catalogue as artists with albums of songs. Each album carries its sprite,
 * descriptions, and OST and stream-safe flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicLibrary : MonoBehaviour
{
    public List<Artist> Artists;
}

[System.Serializable]
public class Artist
{
    public string ArtistName;
    public List<Album> Albums;
}

[System.Serializable]
public class Album
{
    public Sprite AlbumSprite;
    public List<AudioClip> Songs;
    public bool isOST;
    public bool isStreamSafe;
    public string AlbumDescriptionShort;
    [TextArea(5, 20)] public string AlbumLongDescription;
    public string StreamSafeDescription;
}
