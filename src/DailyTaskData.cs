/*
 * Serializable record of one day's date, focus minutes and completed task ids.
 */
using System.Collections.Generic;

[System.Serializable]
public class DailyTaskData
{
    public string date;
    public float focusTimeInMinutes;
    public List<string> completedTaskIds = new List<string>();
}
