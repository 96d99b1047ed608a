/*
 * Popup that shows gained XP, for example 25 as "+25 XP", and hides itself with a click sound when
 * closed.
 */
using TMPro;
using UnityEngine;

public class UI_TimerEndPopup : MonoBehaviour
{
    public GameObject levelPopUp;
    public TextMeshProUGUI textXP;

    public void SetXPValue(int _xp)
    {
        textXP.text = "+" + _xp.ToString() + " XP";
    }

    public void ClosePanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");
        gameObject.SetActive(false);
    }

    

}
