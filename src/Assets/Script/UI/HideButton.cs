using UnityEngine;
using UnityEngine.UI;

public class HideButton : MonoBehaviour
{
    public Button hideUIButton; // Assign the bottom-right icon in the Inspector
    private float idleTime = 0f; // Tracks idle time
    private float hideDelay = 2f; // Time before hiding (adjustable)
    public UI_notHidden uI_NotHidden;

    void Start() {
        hideUIButton.gameObject.SetActive(true);
    }

    void Update() {
        if (uI_NotHidden.IsCanvasHidden()){
            if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
            {
                ShowButton();
                idleTime = 0f; // Reset idle time on mouse movement
            }
            else
            {
                idleTime += Time.deltaTime; // Increase idle time
                
                if (idleTime >= hideDelay)
                {
                    HideIcon(); // Hide icon only if canvas is hidden
                }
            }
        }
    }

    void ShowButton() {
        hideUIButton.gameObject.SetActive(true);
    }

    void HideIcon() {
        hideUIButton.gameObject.SetActive(false);
    }
}
