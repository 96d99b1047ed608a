/*
 * Plays a sound each time the panel is shown; CloseButton hides it.
 */
using UnityEngine;

public class UI_DailyXPPanel : MonoBehaviour
{
    void OnEnable()
    {
        AudioManager.Instance.PlayUISound("elementalFound");
    }

    public void CloseButton()
    {
        this.gameObject.SetActive(false);
    }
}
