using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;

public class UI_Level : MonoBehaviour
{
    public TextMeshProUGUI textLevel;
    public Image xpBar;

    private Coroutine fillCoroutine;
    private Coroutine fillCoroutineLevelUp;
    public float fillSpeed = 0.5f;

    public GameObject XpPopoUpText;

    void Start()
    {
        PlayerManager.Instance.onReceiveXP.AddListener(UpdateXP);
        PlayerManager.Instance.onLevelUp.AddListener(LevelUp);
    }

    void UpdateXP()
    {
        textLevel.text = PlayerManager.Instance.GetPlayerLevel().ToString();

        // Affiche le popup d'XP
        XpPopoUpText.SetActive(true);
        XpPopoUpText.GetComponent<TextMeshProUGUI>().text = "+" + PlayerManager.Instance.GetXPReceived().ToString() + " Experience";

        // Si une animation est déjà en cours, on l'arrête avant d'en relancer une nouvelle
        if (fillCoroutine != null)
        {
            StopCoroutine(fillCoroutine);
        }

        // Lance une animation progressive de la barre d'XP
        fillCoroutine = StartCoroutine(AnimateBar());
    }

    IEnumerator AnimateBar()
    {
        float startValue = xpBar.fillAmount; // Valeur actuelle
        float endValue = PlayerManager.Instance.GetXPFillValue(); // Nouvelle valeur cible
        float elapsed = 0f;

        while (elapsed < fillSpeed)
        {
            elapsed += Time.deltaTime;
            xpBar.fillAmount = Mathf.Lerp(startValue, endValue, elapsed / fillSpeed);
            yield return null;
        }

        xpBar.fillAmount = endValue; // Assure que la barre atteint bien sa valeur finale
    }

    void LevelUp()
    {
        if (fillCoroutineLevelUp != null)
        {
            StopCoroutine(fillCoroutineLevelUp);
        }

        // Lance une animation progressive de la barre d'XP
        fillCoroutineLevelUp = StartCoroutine(AnimateBarLevelUp());
    }

    IEnumerator AnimateBarLevelUp()
    {
        float startValue = xpBar.fillAmount; // Valeur actuelle
        float endValue = 1.0f; // Nouvelle valeur cible
        float elapsed = 0f;

        while (elapsed < fillSpeed)
        {
            elapsed += Time.deltaTime;
            xpBar.fillAmount = Mathf.Lerp(startValue, endValue, elapsed / fillSpeed);
            yield return null;
        }

        xpBar.fillAmount = 0.0f;
        UpdateXP();
    }
}
