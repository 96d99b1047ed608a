/*
 * Shows a level-up popup when PlayerManager raises its level-up event, but only in focus mode. It
 * plays a sound and shows the coin reward. It uses the player level as an index into the scene
 * data to show that scene's localized name and image. Once the level reaches the scene count, it
 * shows a blank name and the empty sprite instead. ClosePanel hides the popup again.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelUpPanel : MonoBehaviour
{
    public float panelDuration= 0.2f;

    public GameObject LevelUpPopUp;
    public TextMeshProUGUI textCoins;
    public TextMeshProUGUI textLevel;
    public Image levelImage;
    public Sprite spriteEmpty;

    public GameObject textUnlocked;

    // Subscribe to the OnLevelUp event
    private void Start()
    {
        PlayerManager.Instance.onLevelUp.AddListener(LevelUp);
    }

    private void LevelUp()
    {
        // panel only opens if pomodoro (focus) mode is on
        if (!PlayerManager.Instance.IsFocusMode()) return;

        AudioManager.Instance.PlayUISound("levelUp");

        LevelUpPopUp.SetActive(true);

        textCoins.text = "+" + PlayerManager.Instance.GetCoinsRewardDisplay().ToString();

        // The level is used directly as a scene index. With 5 scenes, a level of 4 shows scene 4
        // and a level of 5 falls to the empty branch.
        if (PlayerManager.Instance.GetPlayerLevel() < PlayerManager.Instance.GetNumberOfScenes())
        {
            SceneData SData = PlayerManager.Instance.GetSceneData(PlayerManager.Instance.GetPlayerLevel());
            textLevel.text = LocalizationManager.GetTranslation(SData.sceneName);
            levelImage.sprite = SData.sceneSprite;
            textUnlocked.SetActive(true);
        }
        else
        {
            textLevel.text = "";
            levelImage.sprite = spriteEmpty;
            textUnlocked.SetActive(false);
        }

    }

    public void ClosePanel()
    {
        LevelUpPopUp.SetActive(false);
    }

}
