/*
 * Plays a named UI sound through AudioManager whenever the Button on the same GameObject is
 * clicked. soundName defaults to "tick", and nothing is hooked up if no Button is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ButtonClickSound : MonoBehaviour
{
    [SerializeField] private string soundName = "tick";

    private void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(PlaySound);
        }
    }

    void PlaySound()
    {
        // Logs a warning instead of throwing when no AudioManager exists.
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlayUISound(soundName);
        }
        else
        {
            Debug.LogWarning("AudioManager.Instance is null, cannot play UI sound.");
        }
    }
}
