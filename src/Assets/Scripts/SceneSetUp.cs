using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.Universal; // Namespace for the 2D Lighting system
/// <summary>
/// Wires this scene's light, weather objects and sounds into WeatherManager on Start.
/// </summary>
public class SceneSetUp : MonoBehaviour
{
    [Header("-------Camera---------")]
    public Camera mainCamera;
    
    [Header("-------Light---------")]
    public Light2D SceneLight;

    [Header("-------Weather Objects---------")]
    public GameObject DayObjects;
    public GameObject SunsetObjects;
    public GameObject RainOjects;
    public GameObject NightObjects;
    public GameObject SnowObjects;


    [Header("-------Weather Sounds---------")]
    public string sunSounds;
    public string sunsetSounds;
    public string rainSounds;
    public string NightSounds;
    public string SnowSounds;

    [Header("-------Ambient Sound---------")]
    public string ambientSounds;

    /// <summary>
    /// Checked and unlocked on every delayed opening, so it is granted once.
    /// </summary>
    private string ACHIEVEMENT_NAME = "ACH_OLTAK";

    // Start is called before the first frame update
    void Start()
    {
        // While the player is loading, the scene light and camera listener stay off and weather is
        // not registered.
        if(!PlayerManager.Instance.isLoading)
        {
            // Enable Objects & Audio Listener
            SceneLight.enabled = true;
            mainCamera.GetComponent<AudioListener>().enabled = true;
            // Set up Weather Manager and Set To Latest Weather
            WeatherManager.Instance.AddGlobal2DLight(SceneLight);
            WeatherManager.Instance.AddObjects(DayObjects, SunsetObjects, RainOjects, NightObjects, SnowObjects);
            WeatherManager.Instance.AddSounds(sunSounds, sunsetSounds, rainSounds, NightSounds, SnowSounds);
            // Every scene except the last one in build settings re-applies the stored weather.
            if(SceneManager.GetActiveScene().buildIndex !=(SceneManager.sceneCountInBuildSettings-1) ){
                    WeatherManager.Instance.SetWeather(WeatherManager.Instance.GetCurrentWeather());
                }

            // Random Weather when opening the door
            if(PlayerManager.Instance.isGameJustLaunch()){
                // Invoke looks the method up by name, so renaming DelaySoundOpening silently stops
                // this call.
                Invoke("DelaySoundOpening", 0.2f); // delay for door opening animation
            }
            // Play ambient sounds if any
            else
            {
                Debug.Log("Play Ambient");
                AudioManager.Instance.PlayAmbientSounds(ambientSounds);
            }
        }
        else{
            SceneLight.enabled = false;
            mainCamera.GetComponent<AudioListener>().enabled = false;
        }
        
    }
    private void DelaySoundOpening(){
        // Only the MAIN scene rolls weather and clears the launch flag. Other scenes keep the
        // flag, so each of their Starts takes this delayed path again.
        if(SceneManager.GetActiveScene().buildIndex == (int)GameScenes.MAIN){
        // Random Weather when opening the door
        int randomWeather = Random.Range(0,3);
        switch(randomWeather){
            case 0:
                WeatherManager.Instance.SetWeather(Weather.sun);
                break;
            case 1:
                WeatherManager.Instance.SetWeather(Weather.sunset);
                break;
            case 2:
                WeatherManager.Instance.SetWeather(Weather.rain);
                break;
            case 3:
                WeatherManager.Instance.SetWeather(Weather.night);
                break;
            case 4:
                WeatherManager.Instance.SetWeather(Weather.snow);
                break;
        }
            // set game launch to false because of the opening
            PlayerManager.Instance.GameLaunchedAlready();
        }

        // Ambient sound plays after the delay in every scene, not just MAIN.
        AudioManager.Instance.PlayAmbientSounds(ambientSounds);
       

        // Check if the achievement is already unlocked
        if (!PlayerManager.Instance.IsAchievementUnlocked(ACHIEVEMENT_NAME))
        {
            // Unlock the achievement
            PlayerManager.Instance.UnlockAchievement(ACHIEVEMENT_NAME);
        }
    }

}
