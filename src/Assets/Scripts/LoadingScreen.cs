using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; // For scene management
using UnityEngine.UI; // For UI components

public class LoadingScreen : MonoBehaviour
{
    public Image imageLoading; // UI image for the loading screen
    private int currentSceneIndex = 0; // Index to track the current scene being loaded
    private List<string> scenesToLoad=  new List<string> (); // List of scene names to load

    private void Start()
    {
        PlayerManager.Instance.GetNumberOfScenes();
        for(int i= 0; i<1; i++){
            SceneData scene = PlayerManager.Instance.GetSceneData(i);
            scenesToLoad.Add(scene.sceneNameID);
        }
        PlayerManager.Instance.isLoading = true;
        // Start loading the first scene
        StartCoroutine(LoadScenes());
    }

    IEnumerator LoadScenes()
    {
        float totalProgress = 0f; // Total progress for all scenes

        // Calculate progress for each scene
        float sceneProgress = 1f / scenesToLoad.Count;

        // Load each scene sequentially
        while (currentSceneIndex < scenesToLoad.Count)
        {
            string sceneName = scenesToLoad[currentSceneIndex];

            // Start loading the scene asynchronously
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

            // Prevent automatic scene activation
            asyncLoad.allowSceneActivation = false;

            // Wait until the scene is fully loaded
            while (!asyncLoad.isDone)
            {
                // Calculate progress percentage
                float progress = Mathf.Clamp01(asyncLoad.progress / 0.9f);

                // Manually activate the scene when progress is 100%
                if (asyncLoad.progress >= 0.9f)
                {
                    asyncLoad.allowSceneActivation = true;
                }

                yield return null;
            }

            // Update total progress after each scene is loaded
            totalProgress += sceneProgress;

            // Move to the next scene
            currentSceneIndex++;
        }

        // Once all scenes are loaded, you can activate them or perform any final steps
        OnLoadingComplete();
    }

    void OnLoadingComplete()
    {
        Resources.UnloadUnusedAssets(); // cleanup to remove unused assets
        System.GC.Collect(); // removes invalid loads
        PlayerManager.Instance.isLoading = false;
        UI_Persistant_Canvas.Instance.FadeOut();

        // wait after fade out
        Invoke("LoadHomeScene", 1);
        

    }

    void  LoadHomeScene(){
        SceneManager.LoadScene("Scene_Oltak_Home_Desk");
    }
}
