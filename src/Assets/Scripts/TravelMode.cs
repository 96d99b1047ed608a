/*
 * Runs a single timer that survives scene loads and, while switched on, loads a random unlocked
 * scene every interval seconds, optionally randomising the weather first. The interval comes from
 * PlayerManager and is refreshed, with the timer zeroed, whenever the travel-interval event fires.
 * A per-frame coroutine adds up Time.deltaTime. Stopping it keeps the elapsed time, so a restart
 * resumes the countdown rather than starting over.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TravelMode : MonoBehaviour
{
    public static TravelMode Instance { get; private set; }
    public float interval = 120f;
    public bool isRunning = false;

    private int lastSceneIndex = 0;  
    private int lastNumber = 0;
    private Coroutine actionCoroutine;
    private float elapsedTime = 0f;

    /// <summary>
    /// Any later copy destroys itself, so only the first instance survives scene loads and answers
    /// through Instance.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        PlayerManager.Instance.onTravelIntervalChange.AddListener(ResetInterval);
        ResetInterval();
    }

    private void ResetInterval()
    {
        interval = PlayerManager.Instance.GetTravelInterval();
        ResetTimer();
    }

    public void StartActionLoop()
    {
        if (actionCoroutine == null)
        {
            isRunning = true;
            actionCoroutine = StartCoroutine(ActionLoop());
        }
    }

    public void StopActionLoop()
    {
        isRunning = false;
        if (actionCoroutine != null)
        {
            StopCoroutine(actionCoroutine);
            actionCoroutine = null;
        }
    }

    private IEnumerator ActionLoop()
    {
        while (true)
        {
            elapsedTime += Time.deltaTime;  

            if (elapsedTime >= interval)
            {
                PerformAction();   
                elapsedTime = 0f;  
            }

            yield return null;     
        }
    }

    public void ResetTimer()
    {
        elapsedTime = 0f;
    }

    public void PerformAction()
    {
        Debug.Log("Action performed at: " + Time.time.ToString());
        LoadRandomScene();
    }

    public void ToggleActionLoop()
    {
        if (isRunning)
        {
            StopActionLoop();
        }
        else
        {
            StartActionLoop();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so the candidates are build indices 2 to
    /// nScenesUsable - 1. The unlocked count is level + 2, capped at nScenes. For example, nScenes
    /// 6 and level 3 give candidates 2, 3 and 4.
    /// </summary>
    private void LoadRandomScene()
    {
        int nScenes = PlayerManager.Instance.GetNumberOfScenes();
        int nScenesUsable = 0;
        if (PlayerManager.Instance.GetPlayerLevel() < nScenes)
        {
            nScenesUsable = PlayerManager.Instance.GetPlayerLevel() + 2;
        }
        else
        {
            nScenesUsable = nScenes;
        }
        int numero = UnityEngine.Random.Range(2,nScenesUsable);
        Scene currentScene = SceneManager.GetActiveScene();
        int currentSceneIndex = currentScene.buildIndex;
        // Redraws while the pick repeats the last scene or the current one, but only if some other
        // candidate exists. In the example above, with current scene 3 and last scene 2, only 4
        // can end the loop. With a single candidate, the first pick stands.
        while ((numero == lastNumber || numero == currentSceneIndex) && Enumerable.Range(2, nScenesUsable - 2).Any(i => i != lastNumber && i != currentSceneIndex))
        {
            numero = UnityEngine.Random.Range(2, nScenesUsable);
        }
        lastNumber = numero;
        if (PlayerManager.Instance.GetIsRandomWeather())
        {
            RandomWeather();
        }
        SceneTransitionManager.Instance.LoadNewScene(numero);
    }

    public void RandomWeather()
    {
        int maxWeather = 4;
        // Each of the four values maps to one weather state, so each is equally likely.
        int numero = UnityEngine.Random.Range(0, maxWeather);
        switch (numero)
        {
            case 0:
                WeatherManager.Instance.SetCurrentWeather(Weather.sun);
                return;
            case 1:
                WeatherManager.Instance.SetCurrentWeather(Weather.sunset);
                return;
            case 2:
                WeatherManager.Instance.SetCurrentWeather(Weather.rain);
                return;
            case 3:
                WeatherManager.Instance.SetCurrentWeather(Weather.night);
                return;
        }
    }
}
