using UnityEngine;

public class MusicPanel : MonoBehaviour
{
    public GameObject PanelPlaylistSelection;
    public GameObject PanelPlaylist;

    // Shows the chosen playlist (its songs and info) in place of the playlist selection
    public void ActivatePlaylistPanel()
    {
        PanelPlaylistSelection.SetActive(false);
        PanelPlaylist.SetActive(true);
    }
}
