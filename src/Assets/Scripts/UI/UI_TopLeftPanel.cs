/*
 * Handles the top-left panel buttons: loading a random unlocked scene with random weather, jumping
 * to the map or main scene, and toggling travel mode on the random button. Travel mode swaps the
 * button's click listener between starting and stopping. After a start, the button is disabled for
 * one second, and the stop handler is attached only when it is enabled again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_TopLeftPanel : MonoBehaviour
{
    private int lastNumber = 0;

    public Button buttonMap;
    public Button buttonRandom;
    public GameObject PanelSceneSelection;

    public Sprite spriteTravelButtonPlay;
    public Sprite spriteTravelButtonPause;

    private int lastSceneIndex;

    void Start()
    {
        // The last build index is the scene that OnClickOnMap loads.
        lastSceneIndex = SceneManager.sceneCountInBuildSettings - 1;
        buttonRandom.onClick.AddListener(onClickTravelMode);
    }

    public void OnClickRandomLocation()
    {
        LoadRandomScene();
    }

    public void onClickTravelMode()
    {
        buttonRandom.interactable = false;
        buttonRandom.image.sprite = spriteTravelButtonPause;
        TravelMode.Instance.PerformAction();
        TravelMode.Instance.StartActionLoop();
        // Called by name; until TravelModeStart runs, the button stays non-interactable and shows
        // the pause sprite.
        Invoke("TravelModeStart", 1f);
    }
    public void TravelModeStart()
    {
        // Removing before adding leaves the stop handler in place of the start handler;
        // StopTravelMode reverses the swap.
        buttonRandom.onClick.RemoveListener(onClickTravelMode);
        buttonRandom.onClick.AddListener(StopTravelMode);
        buttonRandom.interactable = true;
    }

    public void StopTravelMode()
    {
        TravelMode.Instance.StopActionLoop();
        buttonRandom.image.sprite = spriteTravelButtonPlay;
        buttonRandom.onClick.RemoveListener(StopTravelMode);
        buttonRandom.onClick.AddListener(onClickTravelMode);
    }

    private void LoadRandomScene()
    {
        buttonRandom.interactable = false;

        // Get the number of scenes
        int numberOfScenes = PlayerManager.Instance.GetNumberOfScenes();
        int totalScenes = 0;

        // Try to unlock a new scene if possible
        if (PlayerManager.Instance.GetPlayerLevel() < numberOfScenes)
        {
            // Lets the draw reach one scene beyond what the level alone would give; e.g. level 1
            // gives totalScenes 3.
            totalScenes = PlayerManager.Instance.GetPlayerLevel() + 2;
        }
        else
        {
            totalScenes = numberOfScenes;
        }

        // Integer Random.Range excludes the upper bound, so indices run from 2 to totalScenes - 1;
        // level 1 can only yield 2, while level 3 yields 2 to 4.
        int randomNumber = UnityEngine.Random.Range(2, totalScenes);

        Scene currentScene = SceneManager.GetActiveScene();
        int currentSceneIndex = currentScene.buildIndex;

        // If the random number is the same as the last one, re-roll once
        if (randomNumber == lastNumber || randomNumber == currentSceneIndex)
        {
            randomNumber = UnityEngine.Random.Range(2, totalScenes);
        }

        lastNumber = randomNumber;
        RandomWeather();
        // Load the random scene
        SceneTransitionManager.Instance.LoadNewScene(randomNumber);

        buttonRandom.interactable = true;
    }

    // Called by the travel mode
    public void RandomWeather()
    {
        // The upper bound is exclusive, giving 0 to 3, one value per weather case.
        int i = UnityEngine.Random.Range(0, 4);
        switch (i)
        {
            case 0:
                WeatherManager.Instance.SetCurrentWeather(Weather.sun);
                break;
            case 1:
                WeatherManager.Instance.SetCurrentWeather(Weather.sunset);
                break;
            case 2:
                WeatherManager.Instance.SetCurrentWeather(Weather.rain);
                break;
            case 3:
                WeatherManager.Instance.SetCurrentWeather(Weather.night);
                break;
            default:
                break;
        }
    }
    public void OnClickOnMap()
    {
        SceneTransitionManager.Instance.LoadNewScene(lastSceneIndex);
    }

    public void OnClickHome()
    {
        SceneTransitionManager.Instance.LoadNewScene((int)GameScenes.MAIN);
    }

    private void LoadWorldMap()
    {
        SceneManager.LoadScene("World_Map");
        buttonMap.interactable = true;
    }
}
