using UnityEngine;

public class RoomActivateObjects : MonoBehaviour
{
    public GameObject objectToActivate;
    public GameObject objectToDeactivate;

    void OnMouseDown()
    {
        // Check if the mouse is over a UI element
        if (IsMouseOverUI())
        {
            return; // Exit if the mouse is over a UI element
        }

        // Toggle objects on mouse down
        ToggleObjects();
    }

    public void ToggleObjects()
    {
        if (objectToActivate != null && !objectToActivate.activeSelf)
        {
            AudioManager.Instance.PlayUISound("changeClothes");
            objectToActivate.SetActive(true);
        }

        if (objectToDeactivate != null && objectToDeactivate.activeSelf)
        {
            objectToDeactivate.SetActive(false);
        }
    }

    bool IsMouseOverUI()
    {
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
    }


}
