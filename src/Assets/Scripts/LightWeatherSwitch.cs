using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;

public class LightWeatherSwitch : MonoBehaviour
{
    public Light2D light2D; // Reference to the 2D light in your scene

    // Start is called before the first frame update
    void Start()
    {
         // Subscribe to the weather change event
        WeatherManager.Instance.onChangeWeather.AddListener(ChangeLightIntensity);

        // Initial light setting based on the current weather
        ChangeLightIntensity();
    }

    // This function will be called when the weather changes
    public void ChangeLightIntensity()
    {
        Weather currentWeather =  WeatherManager.Instance.GetCurrentWeather();
        // Switch the light based on the current weather scheme
        if(currentWeather == Weather.sun){
            light2D.enabled = false; 
        }
        else{
            light2D.enabled = true;
        }
        
       
    }

    // This function will be called when the button is pressed
    public void LightSwitch()
    {
        light2D.enabled = !light2D.enabled;
    }
}
