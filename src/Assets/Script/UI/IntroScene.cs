/*
 * Shows a run of illustrated, localized intro pages while the main scene loads in the background,
 * and activates that scene after the last page. Start begins the async load with activation held
 * back, then shows the first page. Each NextPage call shows the page at currentPage and advances
 * the index until it equals the page count. An intro video and a skip button sit on top; skipping
 * and the video's end both remove the skip button and its SkipIntroButton component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Video;
using I2.Loc;
using System;

public class IntroScene : MonoBehaviour
{
    public Image imageIllustration;
    public TextMeshProUGUI content;
    public List<IntroPage> Page;
    private int currentPage = 0;
    private int lastPage = 0;
    private AsyncOperation asyncOperation;
    public GameObject introVideo;
    public GameObject buttonSkip;
    public VideoPlayer videoPlayer;

    void Start() {
        PreloadScene();
        lastPage = Page.Count;
        NextPage();
        videoPlayer.loopPointReached += OnVideoEnd;
    }

    public void NextPage() {
        // With 3 pages, the first three calls show pages 0 to 2 and the fourth releases the scene.
        if (currentPage == lastPage) {
            Resources.UnloadUnusedAssets();
            GC.Collect();
            asyncOperation.allowSceneActivation = true;
            AudioManager.Instance.PlayUISound("startTimer");
        } else{
            imageIllustration.sprite = Page[currentPage].illustration;
            content.text = LocalizationManager.GetTranslation(Page[currentPage].contentText);
            currentPage++;
        }
    }

    public void PreloadScene() {
        if (asyncOperation == null) {
            asyncOperation = SceneManager.LoadSceneAsync((int)GameScenes.MAIN);
            asyncOperation.allowSceneActivation = false;
        }
    }

    public void SkipIntroButton() {
        Destroy(introVideo);
        Destroy(this.GetComponent<SkipIntroButton>());
        Destroy(buttonSkip);
    }

    private void OnVideoEnd(VideoPlayer vp) {
        Destroy(this.GetComponent<SkipIntroButton>());
        Destroy(buttonSkip);
    }
}
[System.Serializable]
public class IntroPage
{
    [TextArea(5, 20)] public string contentText;
    public Sprite illustration;

}
