/*
 * Keeps one persistent fade overlay and routes scene changes through it. Each change raises the
 * event, marks the scene visited, fades the overlay in, loads the scene asynchronously, frees
 * unused assets, then fades back out. A duplicate created by a later scene destroys itself in
 * Awake, so the first instance keeps ownership.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SceneTransitionManager : MonoBehaviour
{
    public static SceneTransitionManager Instance { get; private set; }

    public CanvasGroup fadeCanvasGroup;
    public float fadeDuration = 1f;
    public UnityEvent onChangingScene;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // Start runs only once on the persisted object, so the fades after later loads come from
        // FadeOutAndLoadScene.
        StartCoroutine(FadeIn());
    }

    public void LoadNewScene(int sceneIndex)
    {
        onChangingScene.Invoke();
        PlayerManager.Instance.MarkSceneAsVisited(sceneIndex);           
        StartCoroutine(FadeOutAndLoadScene(sceneIndex));
    }

    private IEnumerator FadeIn()
    {
        fadeCanvasGroup.alpha = 1f;
        fadeCanvasGroup.gameObject.SetActive(true);
        float time = 0f;

        while (time < fadeDuration)
        {
            // Alpha falls linearly: with fadeDuration 1 and time 0.25, it is 0.75. A zero duration
            // skips the loop and jumps straight to transparent.
            fadeCanvasGroup.alpha = 1f - (time / fadeDuration);
            time += Time.deltaTime;
            yield return null;
        }

        fadeCanvasGroup.alpha = 0f;
        fadeCanvasGroup.gameObject.SetActive(false);
    }

    private IEnumerator FadeOutAndLoadScene(int sceneIndex)
    {
        fadeCanvasGroup.alpha = 0f;
        fadeCanvasGroup.gameObject.SetActive(true);
        float time = 0f;

        while (time < fadeDuration)
        {
            fadeCanvasGroup.alpha = time / fadeDuration;
            time += Time.deltaTime;
            yield return null;
        }

        fadeCanvasGroup.alpha = 1f;

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneIndex);
        while (!asyncLoad.isDone)
        {
            yield return null;
        }

        // Runs only after the new scene has fully loaded, so assets used only by the previous
        // scene can be released.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();


        StartCoroutine(FadeIn());
    }
}
