/*
 * Hides the assigned object when the video player raises loopPointReached, subscribing in Start
 * and unsubscribing in OnDestroy; either reference may be null, which just skips that step.
 */
using UnityEngine;

public class VideoCloseOnEnd : MonoBehaviour
{
    public UnityEngine.Video.VideoPlayer videoPlayer;       // Assign in Inspector
    public GameObject videoObject;                          // Assign in Inspector

    void Start()
    {
        if (videoPlayer != null)
        {
            videoPlayer.loopPointReached += OnVideoEnd;
        }
    }

    void OnVideoEnd(UnityEngine.Video.VideoPlayer vp)
    {
        if (videoObject != null)
        {
            videoObject.SetActive(false);           // Turn off the video
        }
    }

    void OnDestroy()
    {
        if (videoPlayer != null)
        {
            videoPlayer.loopPointReached -= OnVideoEnd;
        }
    }
}
