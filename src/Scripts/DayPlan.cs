using System;
using UnityEngine;

public class DayPlan : MonoBehaviour
{
    public static event Action OnNewDayPressed;

    // New day button: the task lists start over
    public void NewDayPressed()
    {
        AudioManager.Instance.PlayUISound("pageTurn");
        OnNewDayPressed?.Invoke();
    }
}
