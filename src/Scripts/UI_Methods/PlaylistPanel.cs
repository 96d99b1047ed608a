/*
 * Fills one playlist button per artist from that artist's first album, highlights the button whose
 * index matches the player's current artist, and refreshes the stream-safe badges when the player
 * manager signals a stream tag change. Clicking a button loads that artist, except the last
 * button, which opens an external page and pauses playback.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlaylistPanel : MonoBehaviour
{

    [SerializeField] private MusicPlayerBT MusicPlayer;
    [SerializeField] private MusicLibrary musicLibrary;
    [SerializeField] private UI_PlaylistButton[] PlaylistDisplay;


    public MusicPanel musicPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Button i shows artist i, so the library needs at least as many artists as there are
        // buttons.
        for (int i = 0; i < PlaylistDisplay.Length; i++)
        {
            
            var artist = musicLibrary.Artists[i];
            var firstAlbum = artist.Albums[0];

            PlaylistDisplay[i].SetPlaylistTitle(artist.ArtistName);
            PlaylistDisplay[i].GetComponent<Image>().sprite = firstAlbum.AlbumSprite;

            PlaylistDisplay[i].SetIfIsOST(firstAlbum.isOST);
            PlaylistDisplay[i].SetIfIsStreamSafe(firstAlbum.isStreamSafe);
            PlaylistDisplay[i].SetPlaylistDescription(firstAlbum.AlbumDescriptionShort);
        }
        PlaylistChangeSelection();

        for (int i = 0; i < PlaylistDisplay.Length; i++)
        {
            // A per-iteration copy is captured because the lambda would otherwise share the loop
            // variable and every button would pass PlaylistDisplay.Length.
            int buttonID = i;
            PlaylistDisplay[i].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(buttonID));
        }
    }


    private void OnEnable()
    {
        MusicPlayerBT.Instance.onPlaylistChange.AddListener(PlaylistChangeSelection);
        PlayerManager.Instance.onChageStreamTag.AddListener(UpdateStreamTag);
        PlaylistChangeSelection();
        UpdateStreamTag();
    }
    private void OnDisable()
    {
        MusicPlayerBT.Instance.onPlaylistChange.RemoveListener(PlaylistChangeSelection);
        PlayerManager.Instance.onChageStreamTag.RemoveListener(UpdateStreamTag);
    }
    private void UpdateStreamTag()
    {
        for (int i = 0; i < PlaylistDisplay.Length; i++)
        {
            var firstAlbum = musicLibrary.Artists[i].Albums[0];
            PlaylistDisplay[i].SetIfIsStreamSafe(firstAlbum.isStreamSafe);
        }
    }
    private void PlaylistChangeSelection()
    {
        for (int i = 0; i < PlaylistDisplay.Length; i++)
        {
            PlaylistDisplay[i].PlaylistSelectionDesactivate();
        }
        // Clears every highlight, then lights the button at the current artist index, which is 0
        // before any artist loads.
        PlaylistDisplay[MusicPlayerBT.Instance.GetCurrentAlbumID()].PlaylistSelectionActive();
    }

    private void OnButtonClick(int id)
    {
      

        if(id == PlaylistDisplay.Length - 1)
        {
            Application.OpenURL("https://www.youtube.com/@ExampleStudio/videos");
            MusicPlayerBT.Instance.Pause();
        }
        else
        {
            // LoadAlbum raises onPlaylistChange, which moves the highlight through
            // PlaylistChangeSelection.
            MusicPlayerBT.Instance.LoadAlbum(id, 0);
        }

        musicPanel.ActivatePlaylistPanel();
    }


}
