/*
 * Fills a dropdown with language labels and switches I2 Localization to the chosen language. The
 * displayed labels are a fixed list, while the selected index is looked up in
 * LocalizationManager.GetAllLanguages(), so both lists must give the languages in the same order.
 * A choice sets LocalizationManager.CurrentLanguage and saves it through PlayerManager.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using I2.Loc;

public class UI_LanguageDropdown : MonoBehaviour
{
    public TMP_Dropdown languageDropdown;

    public TMP_FontAsset fontJapanese;
    public TMP_FontAsset fontChinese;
    public TMP_FontAsset fontKorean;

    private List<string> languages;

    void Start()
    {
        PopulateDropdown();
    }

    void PopulateDropdown()
    {
        languageDropdown.ClearOptions();
        languages = LocalizationManager.GetAllLanguages();

        // Labels are written in each language's own script, some wrapped in <font> tags naming a
        // font asset. The list's order, not its text, decides which language each entry selects:
        // the third entry, index 2, sets languages[2].
        List<string> displayLanguages = new List<string>
        {
            "English",
            "Français",
            "<font=\"Japanese-font3-HonokaMaru\">日本語</font>",
            "<font=\"Chinese-Font\"><b>中文</b></font>",
            "<font=\"Korean-Font-Nanum\">한국어</font>",
            "Русский",
            "<font=\"NotoSansThai-Regular SDF\">ไทย</font>",
            "Português (Brasil)",
            "Deutsch",
            "Italiano",
            "Español"
        };

        languageDropdown.AddOptions(displayLanguages);
        languageDropdown.value = languages.IndexOf(LocalizationManager.CurrentLanguage);

        // Attached after the initial value is set, so showing the current language does not save
        // it again. The lambda ignores its argument and reads value, which holds the same index.
        languageDropdown.onValueChanged.AddListener((int _) =>
        {
            OnLanguageSelected(languageDropdown.value);
        });
    }

    void OnLanguageSelected(int index)
    {
        string selectedLanguage = languages[index];
        LocalizationManager.CurrentLanguage = selectedLanguage;

        // Sauvegarde la langue choisie pour persister entre les sessions
        PlayerManager.Instance.SaveSelectedLanguage(selectedLanguage);
    }
}
