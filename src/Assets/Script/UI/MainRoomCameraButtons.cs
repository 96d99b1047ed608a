using UnityEngine;
using UnityEngine.UI;

public class MainRoomCameraButtons : MonoBehaviour
{
    public Button buttonBed;
    public Button buttonDesk;
    private Camera mainCamera; // Reference to the main camera
    private float idleTime = 0f; // Tracks idle time
    private float hideDelay = 2f; // Time before hiding (adjustable)

    void Start() {
        mainCamera = Camera.main;

        buttonBed.gameObject.SetActive(false);
        buttonDesk.gameObject.SetActive(false);
    }

    void Update() {
        // If the mouse moves, show both UI elements and reset idle timer
        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            ShowButton();
            idleTime = 0f; // Reset idle time on mouse movement
        }
        else
        {
            idleTime += Time.deltaTime; // Increase idle time

            // Hide elements after some seconds of inactivity
            if (idleTime >= hideDelay)
            {
                this.HideButton();
            }
        }
    }

    void ShowButton() {
        if (mainCamera.transform.position.x > -2 ) {
            buttonDesk.gameObject.SetActive(false);
        } else {
            buttonDesk.gameObject.SetActive(true);
        }

        if (mainCamera.transform.position.x > -17 ) {
            buttonBed.gameObject.SetActive(true);
        } else {
            buttonBed.gameObject.SetActive(false);
        }
    }
    void HideButton() {
        buttonBed.gameObject.SetActive(false);
        buttonDesk.gameObject.SetActive(false);
    }
}
