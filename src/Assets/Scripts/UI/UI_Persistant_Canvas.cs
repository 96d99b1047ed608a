/*
 * Keeps one canvas across scene loads, holding the outfit and furniture panels and a fade image
 * driven by an animator. Awake makes the first instance the shared Instance and destroys later
 * copies. A scene's own copy is therefore dropped when an earlier one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Persistant_Canvas : MonoBehaviour
{
    public float fadeDuration = 1f;

    public static UI_Persistant_Canvas Instance { get; private set; }

    public GameObject PanelOutfit;
    public GameObject PanelFurniture;

    public Image fadeImage;
    public Animator fadeImageAnimator;

    private void Awake()
    {
        // Persistent Manager Pattern
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else { Destroy(gameObject); }
    }

    void Start()
    {
    }
    private void LoadNewScene()
    {
        SceneManager.LoadScene("Scene_River_01");
    }

    public void FadeOut()
    {
    }

    void DeactivateFadeImage()
    {
        fadeImage.gameObject.SetActive(false);
    }

    public void FadeIn()
    {
         fadeImageAnimator.SetTrigger("fadeIn");
    }

    public void OnClickOnMap()
    {
        FadeOut();
        // World_Map is loaded one second later through Invoke, which looks the method up by its
        // name.
        Invoke("LoadWorldMap", 1f);
    }

    private void LoadWorldMap()
    {
        SceneManager.LoadScene("World_Map");
    }

    public GameObject GetPanelOutfit()
    {
        return PanelOutfit;
    }
    public GameObject GetPanelFurniture()
    {
        return PanelFurniture;
    }

}
