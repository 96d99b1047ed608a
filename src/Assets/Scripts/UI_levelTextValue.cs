/*
 * Shows the player's XP against the XP needed for the next level as "xp/next", refreshed every
 * frame from PlayerManager.
 */
using TMPro;
using UnityEngine;

public class UI_levelTextValue : MonoBehaviour
{
    private TMP_Text textXP;

    private void Start()
    {
        textXP = GetComponent<TMP_Text>();
    }

    void Update()
    {
        int xp = PlayerManager.Instance.GetPlayerXP();
        int xpNextLevel = PlayerManager.Instance.GetXPtoNextLevel();
        textXP.text = xp.ToString() +"/" + xpNextLevel.ToString();
    }
}
