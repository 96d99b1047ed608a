/*
 * Shows the local time in clockText when PlayerManager's show-clock setting is on. Start
 * subscribes ShowClock to onShowClock and applies the current setting. That either activates Clock
 * and starts a once-per-second UpdateClock, or hides it and cancels that repeat.
 */
using System;
using TMPro;
using UnityEngine;

public class UI_Clock : MonoBehaviour
{
    public TMP_Text clockText; // L'élément TMP_Text à afficher
    public GameObject Clock;

    void Start()
    {
        PlayerManager.Instance.onShowClock.AddListener(ShowClock);
        ShowClock();
    }

    void ShowClock()
    {
        if (PlayerManager.Instance.IsShwoClock())
        {
            Clock.SetActive(true);
            // A delay of 0 fills the text immediately, and repeating every second keeps the minute
            // shown current within a second.
            InvokeRepeating(nameof(UpdateClock), 0, 1f);
        }
        else
        {
            Clock.SetActive(false);
            CancelInvoke(nameof(UpdateClock));
        }
    }
    void UpdateClock()
    {
        DateTime now = DateTime.Now;                // récupère l'heure actuelle
        // HH gives 24-hour time, so 2:05 pm shows as 14:05.
        clockText.text = now.ToString("HH:mm");     // formate en hh:mm
    }
}
