/*
 * Hides its GameObject in Awake, so it starts inactive unless other code re-enables it.
 */
using UnityEngine;

public class UI_FPSDisplay : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.SetActive(false);
    }
}
