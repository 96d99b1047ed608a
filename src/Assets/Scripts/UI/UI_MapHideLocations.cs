/*
 * Shows or hides the map's locations object on each call to OpenLocationsPanel, with a click
 * sound.
 */
using UnityEngine;

public class UI_MapHideLocations : MonoBehaviour
{
    public GameObject Locations;
    public void OpenLocationsPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (Locations.activeSelf)
        {
            Locations.SetActive(false);
        }
        else
        {
            Locations.SetActive(true);
        }
    }

}
