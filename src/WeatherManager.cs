/*
 * Persistent single instance that applies one of five weather presets to the scene. Scenes
 * register their light, per-weather object groups and sound names through the Add methods.
 * SetWeather then sets the light's intensity and colour, swaps the profile on this object's
 * Volume, turns on exactly one object group, restarts weather sounds, updates the icon and raises
 * onChangeWeather. SetCurrentWeather changes only the stored value.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Icon slots in SpriteWeather don't follow this order: sun uses 0, sunset 1, rain 2, night 3 and
/// snow 4, so the array needs five sprites in that layout.
/// </summary>
public enum Weather { sun, rain, sunset, night, snow };

public class WeatherManager : MonoBehaviour
{
    /// <summary>
    /// Updated either by SetWeather along with the visuals or by SetCurrentWeather alone, so it can
    /// differ from what the scene shows.
    /// </summary>
    private Weather currentWeather;


    /// <summary>
    /// Set only through AddGlobal2DLight, and every SetWeather case writes to it.
    /// </summary>
    private Light2D GlobalLight2D;


    [Header("UI")]
    public Sprite[] SpriteWeather;
    public Image selectedWeatherIcon;


    [Header("----- Sun ---------")]
    public VolumeProfile profileSun;
    /// <summary>
    /// The five group references are filled by AddObjects, and each case toggles all five, so all
    /// must be set before SetWeather runs.
    /// </summary>
    private GameObject DayObjects;

    /// <summary>
    /// Sound names handed to AudioManager.PlayWeatherSound and set through AddSounds.
    /// </summary>
    private string sunSounds;

    [Header("----- Sunset -------")]
    public VolumeProfile profileSunset;
    /// <summary>
    /// Sun has no matching fields; its case hard-codes intensity 1 and white light.
    /// </summary>
    public float sunsetLightIntensity = 0.2f;
    public Color SunsetColor = new Color(1f, 0.5f, 0f);
    private GameObject SunsetObjects;
    private string sunsetSounds;

    [Header("----- Rain ---------")]
    public VolumeProfile profileRain;
    public float rainLightIntensity = 0.3f;
    public Color RainColor = new Color(1f, 0.5f, 0f);
    private GameObject RainObjects;

    private string rainSounds;

    [Header("----- Night --------")]
    public VolumeProfile profileNight;
    public float nightLightIntensity = 0.37f;
    public Color NightColor = new Color(1f, 0.5f, 0f);
    private GameObject NightObjects;

    private string nightSounds;


    [Header("----- Snow ---------")]
    public VolumeProfile profileSnow;
    public float snowLightIntensity = 0.3f;
    public Color SnowColor = new Color(1f, 0.5f, 0f);
    private GameObject SnowObjects;

    private string snowSounds;


    private Volume volume;

    public UnityEvent onChangeWeather;


    /// <summary>
    /// Assigned in Awake, by the first instance only.
    /// </summary>
    public static WeatherManager Instance { get; private set; }

    void Awake()
    {
        // The first manager keeps itself across scene loads; any later one, such as a copy in a
        // reloaded scene, destroys its own object, so Instance keeps the original's references.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            return;
        }

        Destroy(gameObject);


    }

    // Start is called before the first frame update
    void Start()
    {
        // The Volume is fetched here, so a SetWeather call before Start has no volume to set a
        // profile on.
        volume = GetComponent<Volume>();
    }

    private void SetProfile(VolumeProfile newProfile)
    {
        volume.profile = newProfile;
    }

    /// <summary>
    /// Each call replaces all five references at once.
    /// </summary>
    public void AddObjects(GameObject _sunObjects, GameObject _SunsetObjects, GameObject _RainObjects, GameObject _nightObjects, GameObject _snowObjects)
    {
        DayObjects = _sunObjects;
        SunsetObjects = _SunsetObjects;
        RainObjects = _RainObjects;
        NightObjects = _nightObjects;
        SnowObjects = _snowObjects;
    }

    public void AddGlobal2DLight(Light2D newLight)
    {
        GlobalLight2D = newLight;
    }

    public void AddSounds(string _sunSounds, string _sunsetSounds, string _rainSounds, string _nightSounds, string _snowSounds)
    {
        sunSounds = _sunSounds;
        sunsetSounds = _sunsetSounds;
        rainSounds = _rainSounds;
        nightSounds = _nightSounds;
        snowSounds = _snowSounds;
    }

    public Weather GetCurrentWeather()
    {
        return currentWeather;
    }

    /// <summary>
    /// Stores the value without changing the light, objects, sound or icon, and raises no event.
    /// </summary>
    public void SetCurrentWeather(Weather _newWeather)
    {
        currentWeather = _newWeather;
    }

    public void SetWeather(Weather _weather)
    {
        // Each case sets currentWeather itself; a value outside the enum matches no case, changes
        // nothing and still reaches the event below.
        switch (_weather)
        {
            case Weather.sun:
                currentWeather = Weather.sun;
                GlobalLight2D.intensity = 1;
                GlobalLight2D.color = Color.white;
                SetProfile(profileSun);
                NightObjects.SetActive(false);
                DayObjects.SetActive(true);
                RainObjects.SetActive(false);
                SunsetObjects.SetActive(false);
                SnowObjects.SetActive(false);
                // Current weather sounds are stopped before the new set is started.
                AudioManager.Instance.StopWeatherSounds();
                AudioManager.Instance.PlayWeatherSound(sunSounds);
                selectedWeatherIcon.sprite = SpriteWeather[0];
                break;

            case Weather.rain:
                currentWeather = Weather.rain;
                GlobalLight2D.intensity = rainLightIntensity;
                GlobalLight2D.color = RainColor;
                SetProfile(profileRain);
                NightObjects.SetActive(false);
                DayObjects.SetActive(false);
                RainObjects.SetActive(true);
                SunsetObjects.SetActive(false);
                SnowObjects.SetActive(false);
                AudioManager.Instance.StopWeatherSounds();
                AudioManager.Instance.PlayWeatherSound(rainSounds);
                selectedWeatherIcon.sprite = SpriteWeather[2];
                break;

            case Weather.sunset:
                currentWeather = Weather.sunset;
                GlobalLight2D.intensity = sunsetLightIntensity;
                GlobalLight2D.color = SunsetColor;
                SetProfile(profileSunset);
                NightObjects.SetActive(false);
                DayObjects.SetActive(false);
                RainObjects.SetActive(false);
                SunsetObjects.SetActive(true);
                SnowObjects.SetActive(false);
                AudioManager.Instance.StopWeatherSounds();
                AudioManager.Instance.PlayWeatherSound(sunsetSounds);
                selectedWeatherIcon.sprite = SpriteWeather[1];
                break;

            case Weather.night:
                currentWeather = Weather.night;
                GlobalLight2D.intensity = nightLightIntensity;
                GlobalLight2D.color = NightColor;
                SetProfile(profileNight);
                NightObjects.SetActive(true);
                DayObjects.SetActive(false);
                RainObjects.SetActive(false);
                SunsetObjects.SetActive(false);
                SnowObjects.SetActive(false);
                AudioManager.Instance.StopWeatherSounds();
                AudioManager.Instance.PlayWeatherSound(nightSounds);
                selectedWeatherIcon.sprite = SpriteWeather[3];
                break;

            case Weather.snow:
                currentWeather = Weather.snow;
                GlobalLight2D.intensity = snowLightIntensity;
                GlobalLight2D.color = SnowColor;
                SetProfile(profileSnow);
                NightObjects.SetActive(false);
                DayObjects.SetActive(false);
                RainObjects.SetActive(false);
                SunsetObjects.SetActive(false);
                SnowObjects.SetActive(true);
                AudioManager.Instance.StopWeatherSounds();
                AudioManager.Instance.PlayWeatherSound(snowSounds);
                selectedWeatherIcon.sprite = SpriteWeather[4];
                break;
        }

        // Raised after the scene is updated, so listeners reading GetCurrentWeather see the new
        // value.
        onChangeWeather.Invoke();
    }
}
