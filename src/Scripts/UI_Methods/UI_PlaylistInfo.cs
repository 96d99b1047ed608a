/*
 * Shows details of the artist the music player has loaded: its first album's numbered song list,
 * title, descriptions, cover and stream-safe icon. It rebuilds on start, on enable and on each
 * playlist change, and shows or hides the stream information block from the player manager's
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class UI_PlaylistInfo : MonoBehaviour
{
    public MusicLibrary musicLibrary;
    public TextMeshProUGUI songListText;

    public TextMeshProUGUI playlistTitle;
    public TextMeshProUGUI playlistDescription;
    public TextMeshProUGUI playlistShortDescription;
    public Image playlistImage;
    public Image streamImage;
    public Sprite streamSafe;
    public Sprite streamProtected;
    public TextMeshProUGUI steamSafeDescription;
    public GameObject StreamInformation;


    private Artist m_CurrentArtist;
    private Album m_CurrentAlbum;


    private void Start()
    {
        DisplaySongs();
    }
    void OnEnable()
    {
        DisplaySongs();
        MusicPlayerBT.Instance.onPlaylistChange.AddListener(DisplaySongs);
        PlayerManager.Instance.onChageStreamTag.AddListener(UpdateStreamTag);
    }
    void OnDisable()
    {
        MusicPlayerBT.Instance.onPlaylistChange.RemoveListener(DisplaySongs);
        PlayerManager.Instance.onChageStreamTag.RemoveListener(UpdateStreamTag);
    }

    public void DisplaySongs()
    {
        // musicLibrary is only checked here, not read; the content comes from the player's current
        // artist.
        if (musicLibrary == null || songListText == null)
            return;
        m_CurrentArtist = MusicPlayerBT.Instance.GetCurrentArtist();
        m_CurrentAlbum = m_CurrentArtist.Albums[0];
        songListText.text = string.Empty;

        for (int i = 0; i < m_CurrentAlbum.Songs.Count; i++)
        {
            // Lines are numbered from 1, so song index 0 is listed as 1. followed by its clip name
            // and a newline.
            songListText.text += $"{i + 1}. {m_CurrentAlbum.Songs[i].name}\n";
        }
        playlistTitle.text = m_CurrentArtist.ArtistName;
        playlistDescription.text = m_CurrentArtist.Albums[0].AlbumLongDescription;
        playlistImage.sprite = m_CurrentArtist.Albums[0].AlbumSprite;
        playlistShortDescription.text = m_CurrentArtist.Albums[0].AlbumDescriptionShort;

        steamSafeDescription.text = m_CurrentArtist.Albums[0].StreamSafeDescription;
        // The icon follows the album's own flag, while UpdateStreamTag below decides whether the
        // whole block is visible.
        if (m_CurrentArtist.Albums[0].isStreamSafe)
        {
            streamImage.sprite = streamSafe;
        }
        else
        {
            streamImage.sprite = streamProtected;
        }
        UpdateStreamTag();
    }
    private void UpdateStreamTag()
    {
        if (PlayerManager.Instance.IsShowSafeForStream())
        {
            StreamInformation.SetActive(true);
        }
        else
        {
            StreamInformation.SetActive(false);
        }
    }
}
