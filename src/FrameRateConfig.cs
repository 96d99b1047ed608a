/*
 * Applies the frame-rate settings stored through PlayerManager. With vertical sync on, frame
 * pacing follows the display and the stored FPS is ignored; with it off, the stored FPS becomes
 * the target rate.
 */
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public static class FrameRateConfig
{
    private static readonly int[] fallbackOptions = { 30, 60, 120, 144 };

    public static void ApplySavedFrameRate()
    {
        int fps = PlayerManager.Instance.GetTargetFPS();
        bool vSyncOn = PlayerManager.Instance.GetvSyncOn();

        Debug.Log("FPS saved on start value: " + fps.ToString());

        if (vSyncOn)
        {
            QualitySettings.vSyncCount = 1; // Enable VSync
            Application.targetFrameRate = -1; // Let VSync control FPS
        }
        else
        {
            QualitySettings.vSyncCount = 0; // Disable VSync
            Application.targetFrameRate = fps;
        }
    }
}
