using UnityEngine;

public class SunRays : MonoBehaviour
{
    SpriteRenderer SunSprite;
    // Start is called before the first frame update
    void Start()
    {
        // Expects a SpriteRenderer on the same object, else ChangeLightIntensity fails.
        SunSprite = GetComponent<SpriteRenderer>();
        // Subscribe to the weather change event
        WeatherManager.Instance.onChangeWeather.AddListener(ChangeLightIntensity);

        // Initial light setting based on the current weather
        ChangeLightIntensity();
    }

    /// <summary>
    /// Removing the listener keeps weather changes from reaching this object once it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        WeatherManager.Instance.onChangeWeather.RemoveListener(ChangeLightIntensity);
    }

    // This function will be called when the weather changes
    public void ChangeLightIntensity()
    {
        Weather currentWeather =  WeatherManager.Instance.GetCurrentWeather();
        // Show the sun rays only in sunny weather
        if(currentWeather == Weather.sun){
            SunSprite.enabled = true; 
        }
        else{
            SunSprite.enabled = false;
        }
    }
}
