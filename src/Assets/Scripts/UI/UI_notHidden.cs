/*
 * Toggles the main canvas on and off through HideUI and reports its state. A single instance is
 * kept across scene loads, and later copies destroy themselves in Awake.
 */
using UnityEngine;

public class UI_notHidden : MonoBehaviour
{
    public static UI_notHidden Instance { get; private set; }

    public Canvas MainCanvas;
    /// <summary>
    /// Tracks MainCanvas.enabled only for changes made through HideUI.
    /// </summary>
    private bool isHidden = false;

    private void Awake()
    {
        // Persistent Manager Pattern
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else { Destroy(gameObject); }
    }
    public void HideUI()
    {
        if (!isHidden)
        {
            MainCanvas.enabled = false;
            isHidden = true;
        }
        else
        {  MainCanvas.enabled = true; isHidden = false; }
    }
    public bool IsCanvasHidden() { return isHidden; }
}
