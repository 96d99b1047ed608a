using UnityEngine;

public class SpriteRendererWeatherSwitch : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
         // Subscribe to the weather change event
        WeatherManager.Instance.onChangeWeather.AddListener(WeatherSwitch);

        // Initial setting based on the current weather
        WeatherSwitch();
    }

    /// <summary>
    /// Unsubscribing stops the manager from calling into a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        WeatherManager.Instance.onChangeWeather.RemoveListener(WeatherSwitch);
    }

    /// <summary>
    /// The sprite shows only in sun weather.
    /// </summary>
    void WeatherSwitch(){
        Weather currentWeather =  WeatherManager.Instance.GetCurrentWeather();
        // Switch the sprite renderer based on the current weather scheme
        if(currentWeather == Weather.sun){
            spriteRenderer.enabled = true; 
        }
        else{
            spriteRenderer.enabled = false;
        }
    }

     // This function will be called when the button is pressed
    public void ToggleSwitch()
    {
        // A manual toggle lasts only until the next weather change, which resets visibility.
        spriteRenderer.enabled = !spriteRenderer.enabled;
    }
}
