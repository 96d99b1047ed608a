using UnityEngine;
using UnityEngine.EventSystems;

public class TurnLightOnClick : MonoBehaviour
{
    public GameObject lightObjects;

    void OnMouseDown()
    {
        // Check if the mouse is over any UI element
        if (IsMouseOverUI())
        {
            return;
        }

        if (lightObjects.activeSelf == true)
        {
            lightObjects.SetActive(false);
        }
        else
        {
            lightObjects.SetActive(true);
        }

        AudioManager.Instance.PlayUISound("fire");
    }

    bool IsMouseOverUI()
    {
        // Check if the mouse is over a UI element
        return EventSystem.current.IsPointerOverGameObject();
    }
}
