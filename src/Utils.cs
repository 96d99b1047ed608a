/*
 * Holds a failure-tolerant loader for saved keys, an immutable index-and-weather pair for the
 * weather panel's click handler, and an empty component.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public static class SaveUtils
{
    [Preserve]
    public static T SafeLoad<T>(string key, T defaultValue, ES3Settings settings = null)
    {
        try
        {
            // Missing keys and load exceptions both yield defaultValue, so callers can't tell them
            // apart.
            if (ES3.KeyExists(key, settings))
                return ES3.Load<T>(key, settings);
        }
        catch (Exception ex)
        {
            Debug.LogWarning($"Failed to load '{key}'. Using default. Error: {ex.Message}");
        }
        return defaultValue;
    }
}

// Weater Panel Parameters
public class ButtonClickParameters
{
    public int ButtonIndex { get; private set; }
    public Weather WeatherType { get; private set; }

    public ButtonClickParameters(int buttonIndex, Weather weather)
    {
        ButtonIndex = buttonIndex;
        WeatherType = weather;
    }
}

public class Utils : MonoBehaviour
{
    

}
