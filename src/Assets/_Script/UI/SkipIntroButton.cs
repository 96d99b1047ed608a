using UnityEngine;
using UnityEngine.UI;

public class SkipIntroButton : MonoBehaviour
{
    public Button skipButton;                // The skip button referencing your SkipModule.
    private float idleTime = 0f;             // Time since the last input.
    private float hideDelay = 2f;            // How long before hiding the button.

    private void Start()
    {
        // Hide the button initially.
        skipButton.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Check for any mouse movement.
        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            ShowButton();
            idleTime = 0f; // Reset idle time on input.
        }
        else
        {
            idleTime += Time.deltaTime;
            // If idle long enough, hide the button.
            if (idleTime >= hideDelay)
            {
                HideButton();
            }
        }
    }

    private void ShowButton()
    {
        skipButton.gameObject.SetActive(true);
    }

    private void HideButton()
    {
        skipButton.gameObject.SetActive(false);
    }
}
