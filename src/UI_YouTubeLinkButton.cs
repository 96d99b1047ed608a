/*
 * Opens the inspector-set link through Application.OpenURL when its public method is invoked.
 */
using UnityEngine;

public class UI_YouTubeLinkButton : MonoBehaviour
{
    public string youtubeLink;

    public void OpenYoutube()
    {
        Application.OpenURL(youtubeLink);
    }
    
}
