/*
 * Shows the player's coin count from PlayerManager, set once in Start and refreshed each time
 * onReceiveCoins fires.
 */
using UnityEngine;
using TMPro;

public class UI_CoinsDisplay : MonoBehaviour
{
    public TextMeshProUGUI textCoins;

    void Start()
    {
        textCoins.text = PlayerManager.Instance.GetPlayerCoins().ToString();
        PlayerManager.Instance.onReceiveCoins.AddListener(UpdateCoinsDisplay);
    }

    void UpdateCoinsDisplay()
    {
        textCoins.text = PlayerManager.Instance.GetPlayerCoins().ToString();
    }
}
