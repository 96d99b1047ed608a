using UnityEngine;

public class FireplaceSound : MonoBehaviour
{

    void OnEnable()
    {
        // Play the fireplace sound
        AudioManager.Instance.PlayExtraSounds("fireplace01");
    }

    void OnDisable()
    {
        // Stop the fireplace sound
        AudioManager.Instance?.StopExtraSounds();
    }
}
