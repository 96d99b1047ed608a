/*
 * Drives one playlist entry in the UI. Callers set its title and description text, toggle its
 * selection highlight and OST marker, and pick its stream icon from the playlist's flag and the
 * player's setting.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_PlaylistButton : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI playlistTitle;
    [SerializeField] private TextMeshProUGUI playlistDescription;
    [SerializeField] private GameObject selectedImage;
    [SerializeField] private GameObject OSTImage;
    [SerializeField] private Image StreamImage;
    [SerializeField] private Sprite streamSafe;
    [SerializeField] private Sprite streamProtected;
    [SerializeField] private Sprite spriteEmpty;


    public void SetPlaylistTitle(string _title)
    {
        playlistTitle.text = _title;
    }

    public void SetPlaylistDescription(string _desc)
    {
        playlistDescription.text = _desc;
    }

    public void PlaylistSelectionActive()
    {
        selectedImage.SetActive(true);
    }

    public void PlaylistSelectionDesactivate()
    {
        selectedImage.SetActive(false);
    }
    /// <summary>
    /// The OST marker is visible exactly when the flag is true.
    /// </summary>
    public void SetIfIsOST(bool _isOST)
    {
        if (_isOST)
        {
            OSTImage.SetActive(true);
        }
        else
        {
            OSTImage.SetActive(false);
        }
    }

    /// <summary>
    /// The stream-safe icon needs both conditions: the playlist flag and the player manager's
    /// stream-safe setting. For example, a safe playlist with the setting off shows spriteEmpty,
    /// just like an unsafe playlist.
    /// </summary>
    public void SetIfIsStreamSafe(bool _isStreamSafe)
    {
        if (_isStreamSafe)
        {
            if (PlayerManager.Instance.IsShowSafeForStream())
            {
                StreamImage.sprite = streamSafe;
            }
            else
            {
                StreamImage.sprite = spriteEmpty;
            }
        }
        else
        {
            StreamImage.sprite = spriteEmpty;
        }
    }
}
