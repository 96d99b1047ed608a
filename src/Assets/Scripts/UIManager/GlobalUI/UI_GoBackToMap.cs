/*
 * Loads the "World_Map" scene by name, replacing the current scene, when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_GoBackToMap : MonoBehaviour
{
    public void GoBackToMap()
    {
        SceneManager.LoadScene("World_Map");
    }
}
